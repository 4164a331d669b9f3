/*
 * Wraps Facebook login and image posting through SPFacebook, and sharing through Android share
 * intents. Login and posting are asynchronous: each public call stores the caller's delegate and
 * subscribes a private handler to the matching SPFacebook event; that handler unsubscribes itself,
 * records the outcome and invokes the stored delegate. The authentication flag is static, set by
 * OnInit or OnAuth and cleared only by LogoutFacebook, and calls that need it return an immediate
 * result when it is already known.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Messages;
using GameSparks.Api.Responses;
using Facebook.Unity;

public class SNSManager : Singleton<SNSManager>
{
    public delegate void FacebookLoginResult(bool succeed);
    public delegate void FacebookSharedScreenshot(bool succeed);

    private static bool _isAuntificated = false;
    private FacebookLoginResult _facebookLoginResult;
    private FacebookSharedScreenshot _facebookSharedScreenshot;

    private bool _init = false;
    void Awake()
    {
      
         
    }

    public bool IsFacebookAuntificated
    {
        get { return _isAuntificated; }
    }

    /// <summary>
    /// The _init guard subscribes the init handler once; that handler marks the user authenticated
    /// if SPFacebook reports an existing login.
    /// </summary>
    public void Init()
    {
        if (_init)
            return;

        _init = true;

        SPFacebook.OnInitCompleteAction += OnInit;
        SPFacebook.Instance.Init();

        Debug.Log("SNSManager Init");
    }


    private void OnInit()
    {
        Debug.Log("Facebook OnInit");

        if (SPFacebook.Instance.IsLoggedIn)
            _isAuntificated = true;

        
    }

    /// <summary>
    /// When already authenticated, the callback fires at once with true; otherwise OnAuth reports
    /// the login result later.
    /// </summary>
    public void LoginFacebook(FacebookLoginResult facebookLoginResult = null)
    {
        _facebookLoginResult = facebookLoginResult;
        if (!_isAuntificated)
        {
            SPFacebook.OnAuthCompleteAction += OnAuth;
            SPFacebook.Instance.Login();
        }
        else
        {
            if (null != facebookLoginResult)
                facebookLoginResult(true);
        }
    }

    private void OnAuth(FB_Result result)
    {
        Debug.Log("OnAuth:" + SPFacebook.Instance.IsLoggedIn);

        // Each Login call subscribes this handler again, so it unsubscribes first to run once per
        // request.
        SPFacebook.OnAuthCompleteAction -= OnAuth;

        if (SPFacebook.Instance.IsLoggedIn)
        {
            _isAuntificated = true;
        }

        

        if (null != _facebookLoginResult)
        {
            _facebookLoginResult(SPFacebook.Instance.IsLoggedIn);
            // The callback is cleared after one use, so each login request is answered once.
            _facebookLoginResult = null;
        }
    }

    public void LogoutFacebook()
    {
        _isAuntificated = false;

        SPFacebook.Instance.Logout();
    }

    
    

    public bool IsFacebookLogin()
    {
        return _isAuntificated;
    }

    /// <summary>
    /// Without authentication the callback receives false immediately and nothing is posted.
    /// </summary>
    public void ShareScreenshot_Facebook(Texture2D tex, FacebookSharedScreenshot facebookSharedScreenshot)
    {
        Debug.Log("ShareScreenshot_Facebook");

        _facebookSharedScreenshot = facebookSharedScreenshot;
        if (_isAuntificated)
        {
            SPFacebook.OnPostingCompleteAction += OnPostingCompleteAction;
            SPFacebook.Instance.PostImage(string.Empty, tex);
        }
        else
            _facebookSharedScreenshot(false);
    }

    private void OnPostingCompleteAction(FB_Result result)
    {
        SPFacebook.OnPostingCompleteAction -= OnPostingCompleteAction;

        Debug.Log("OnPostingCompleteAction:" + result.IsSucceeded + " error:" + result.Error);
        _facebookSharedScreenshot(result.IsSucceeded);
    }




    public void Share()
    {
        StartCoroutine(ShareCoroutine());
    }

    IEnumerator ShareCoroutine()
    {
        yield return new WaitForSeconds(0.15f);
        AndroidSocialGate.StartShareIntent("Share", "GlowBricks", "whatsapp");
    }

    public void ShareScreehshot()
    {
        StartCoroutine(PostScreenshot());
    }

    IEnumerator PostScreenshot()
    {
        // ReadPixels must run after rendering finishes, so the capture waits for the end of the
        // frame; the texture matches the screen, e.g. a 1080x1920 screen gives a 1080x1920 RGB24
        // capture.
        yield return new WaitForEndOfFrame();
        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();

        AndroidSocialGate.StartShareIntent("Share", "GlowBricks", tex, "whatsapp");

        Destroy(tex);

        // After one more frame the Facebook reward is granted, and Facebook_SetReward and
        // User_Update_Diamond are broadcast so subscribers can react.
        yield return null;

        UserManager.Instance.SetFacebookReward();
		MessageManager.Instance.Send( MessageID.Facebook_SetReward , this , null);
        MessageManager.Instance.Send(MessageID.User_Update_Diamond, this, null);
    }
}
