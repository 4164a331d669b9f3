/*
 * Shows and tracks UI popups, a loading overlay and a full-screen banner web view, all placed
 * under the object tagged MainCanvas. ShowPopup loads a prefab from Resources by its Popup enum
 * name, announces it with a Popup_Open message, parents it on top of the canvas and records it in
 * a list. Update uses that list so Escape closes the newest popup or, when none is open, picks an
 * action from the current root scene. ShowWebView pairs the web view with the loading overlay: the
 * overlay is shown first, and every web-view teardown path hides it and runs the caller's
 * ClosedWebview callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
   
public class PopupManager : Singleton<PopupManager>
{
    public delegate void ClosedWebview();
    
	const string RESOURCE_PATH = "Prefabs/Popup/";
    
	GameObject _loading = null;
	Coroutine _autoHideLoading = null;

    /// <summary>
    /// Each name must match a prefab under Prefabs/Popup/, because ShowPopup loads by
    /// pop.ToString() and gives the instance that same name, which IsOpenedPopup then compares
    /// against.
    /// </summary>
    public enum Popup
    {
        BuyPopup=0,
        DailyReward,
        Pause,
        GameExit,
        GameEnd,
        NoticePopup,
        SaveLoadPopup,
        DiamondShopPopup,
        ItemShopPopup,
        CreditPopup,
        CouponInputPopup,
        WebviewSubPopup,
        ScreenShotSharePopup,
        MyBanner,
        RewardStarPopup,
        RewardPopup,
        BattleGameOverPopup,
        RewardGetItemPopup,
        StageOpenPopup,
        MegaStageOpenPopup,
        PowerMenu,
        RewardBridgeInfoPopup,
    }

    public void Init()
    {
        
    }

    private UniWebView _webView;
	GameObject _webviewSubPopup = null;
    private ClosedWebview _closedWebview;
    private List<GameObject> _spawnPopupList = new List<GameObject>();

    /// <summary>
    /// Reuses a GameObject named WebView if one is already in the scene, but adds a fresh
    /// UniWebView component on every call; the handlers use the _webView field, which ShowWebView
    /// assigns from this return value before calling Load.
    /// </summary>
    private UniWebView CreateWebView()
    {
        Debug.Log("CreateWebView");
        GameObject webViewObject = GameObject.Find("WebView");

        if (webViewObject == null)
        {
            webViewObject = new GameObject("WebView");
        }



        UniWebView webView = webViewObject.AddComponent<UniWebView>();
        webView.OnLoadComplete += delegate(UniWebView view, bool success, string errorMessage) {

            
            // On success the view is revealed, but the loading overlay is not hidden here; it
            // stays until a teardown path or the auto-hide timer removes it.
            if (success)
            {
                Debug.Log("OnLoadComplete");
                _webView.Show();
            }
            else
            {
                // Load failure, a should-close request and a page message with path close all tear
                // down the same way: hide the overlay, run the stored callback, destroy the
                // component and clear _webView.
                Debug.LogError("Loading failed: " + errorMessage);
                HideLoading();
                _closedWebview();
                Destroy(view);
                _webView = null;
            }
        };

        webView.OnWebViewShouldClose += delegate(UniWebView view) {

 
            Debug.Log("OnWebViewShouldClose");

            HideLoading();
            _closedWebview();
            Destroy(view);
            _webView = null;

            // Returning true lets the web view close.
            return true;
        };

        webView.OnReceivedMessage += delegate(UniWebView view, UniWebViewMessage message) {

        
            Debug.Log("OnReceivedMessage:" + message.path);

            // The loaded page can close the view itself by sending a message whose path is close.
            if(message.path == "close")
            {
                HideLoading();
                _closedWebview();
                Destroy(view);
                _webView = null;
            }
        };
        


        return webView;
    }

    private bool _webViewShow = false;
    public void ShowWebView(ClosedWebview closedWebview)
    {
        Debug.Log("ShowWebView");
        _closedWebview = closedWebview;

        System.DateTime tCurTime = System.DateTime.Now;

        bool bShow = false;
        // _webViewShow is set on the first call and never cleared in this class, so later calls
        // skip the web view and run the callback at once.
        if (!_webViewShow)
        {
            bShow = true;
            _webViewShow = true;
        }

        if (bShow)
        {
            ShowLoading();
            _webView = CreateWebView();

            int sideMargin = 54;
            int topMargin = 61;
            int bottomMargin = 270;
           


            // The insets are top, left, bottom, right: 61 above, 54 on each side and 270 below, so
            // the lower part of the screen stays uncovered.
            _webView.insets = new UniWebViewEdgeInsets(topMargin, sideMargin, bottomMargin, sideMargin);
            _webView.Load("http://www.banner-host.example/Full_Banner.htm");
   

            // Records when the banner was shown under the ADTimeCheck key, formatted by
            // DateTime.ToString() in the current culture.
            PlayerPrefs.SetString("ADTimeCheck", tCurTime.ToString());
        }
        else
        {
            _closedWebview();
        }


    }

    /// <summary>
    /// Only hides the view; _webView stays set and the close callback does not run.
    /// </summary>
    public void HideWebView()
    {
        if (null != _webView)
        {
            _webView.Hide();
        }
    }

    public void ShowLoading(bool empty = false)
    {
        if (null == _loading)
        {
            Object resource = null;
            // 앞서 숨긴 로딩의 타이머가 새 로딩을 지우지 않게
            if (null != _autoHideLoading)
                StopCoroutine(_autoHideLoading);
            // Starts a 6-second timer so the overlay removes itself even if no caller hides it; a
            // call made while an overlay is already up does nothing at all, including the timer.
            _autoHideLoading = StartCoroutine(AutoHideLoading());

            if(empty)
                resource = Resources.Load(RESOURCE_PATH + "EmptyLoading");
            else
                resource = Resources.Load(RESOURCE_PATH + "Loading");

			_loading = (GameObject)Instantiate (resource);

			// Making the overlay the canvas's last child draws it above popups spawned earlier; if
			// there is no MainCanvas, it is left unparented.
			GameObject MainCanvas = GameObject.FindGameObjectWithTag ("MainCanvas");
			if (null != MainCanvas && null != _loading)
			{
				_loading.transform.localScale = Vector3.one;
				_loading.transform.localPosition = Vector3.zero;
				_loading.transform.SetParent(MainCanvas.transform, false);
				_loading.transform.SetAsLastSibling();
			}
        }
    }

	IEnumerator AutoHideLoading()
	{
		yield return new WaitForSeconds (6f);
		HideLoading ();
	}

	public void HideLoading()
	{
		if (null != _loading)
		{
			Destroy(_loading);
			_loading = null;
	 	}
	}

    /// <summary>
    /// Relies on ShowPopup returning an object, because the result goes straight to GetComponent;
    /// the popup is returned so the caller can later pass it to ClosePopup.
    /// </summary>
    public GameObject ShowNoticePopup(NoticePopup.ButtonType buttonType, string text, NoticePopup.ButtonCallback callback)
    {
        GameObject popupOject = ShowPopup(Popup.NoticePopup);

        NoticePopup noticePopup = popupOject.GetComponent<NoticePopup>();
        noticePopup.Set(buttonType, text, callback);

        return popupOject;
    }

    public GameObject ShowRewardPopup(RewardPopup.ButtonCallback callback)
    {
        GameObject popupOject = ShowPopup(Popup.RewardPopup);

        RewardPopup rewardPopup = popupOject.GetComponent<RewardPopup>();
        rewardPopup.Set(callback);

        return popupOject;
    }

    /// <summary>
    /// Works like the one-argument overload, but hands rewardCount to the popup before the callback
    /// is set.
    /// </summary>
    public GameObject ShowRewardPopup(RewardPopup.ButtonCallback callback, int rewardCount)
    {
        GameObject popupOject = ShowPopup(Popup.RewardPopup);


        RewardPopup rewardPopup = popupOject.GetComponent<RewardPopup>();
        rewardPopup.SetRewardCount(rewardCount);
        rewardPopup.Set(callback);

        return popupOject;
    }

    /// <summary>
    /// Matches by GameObject name, which ShowPopup sets to the enum name, and skips list entries
    /// that were already destroyed; it returns true if any live instance of that popup exists.
    /// </summary>
    public bool IsOpenedPopup(Popup pop)
    {
        bool bRet = false;
        for (int i = 0; i < _spawnPopupList.Count; i++)
        {
            if (null == _spawnPopupList[i])
                continue;

            if(_spawnPopupList[i].name.Equals(pop.ToString()))
            {
                bRet = true;
                break;
            }
        }

        return bRet;
    }

    public GameObject ShowPopup(Popup pop)
	{
        Debug.Log("ShowPopup:" + pop);
        
        // Popup_Open is sent before the canvas and prefab are checked, so listeners receive it
        // even when this method returns null.
        MessageManager.Instance.Send(MessageID.Popup_Open, this, pop);

        GameObject popupObject = null;
		
		GameObject MainCanvas = GameObject.FindGameObjectWithTag ("MainCanvas");
		if (null == MainCanvas)
			return null;

        if (null == popupObject)
		{
			Object resource = Resources.Load (RESOURCE_PATH + pop.ToString());
			if (null != resource)
			{
				popupObject = (GameObject)Instantiate (resource);
                popupObject.name = pop.ToString();
				if (null != popupObject)
				{
					popupObject.transform.localScale = Vector3.one;
					popupObject.transform.localPosition = Vector3.zero;
					// SetParent with worldPositionStays false keeps the unit scale and zero local
					// position set just above, which centres the popup on the canvas;
					// SetAsLastSibling draws it over earlier UI.
					popupObject.transform.SetParent(MainCanvas.transform, false);
					popupObject.transform.SetAsLastSibling();
                    _spawnPopupList.Add(popupObject);
                }
                    
            }
                
        }



        return popupObject;
	}

    /// <summary>
    /// Works like ShowPopup(pop), but places the popup at pos in the canvas's local space, because
    /// localPosition is assigned after SetParent.
    /// </summary>
    public GameObject ShowPopup(Popup pop, Vector3 pos)
    {
        GameObject popupObject = null;
        MessageManager.Instance.Send(MessageID.Popup_Open, this, pop);

        GameObject MainCanvas = GameObject.FindGameObjectWithTag("MainCanvas");
        if (null == MainCanvas)
            return null;

        if (null == popupObject)
        {
            Object resource = Resources.Load(RESOURCE_PATH + pop.ToString());
            if (null != resource)
            {
                popupObject = (GameObject)Instantiate(resource);
                popupObject.name = pop.ToString();
                if (null != popupObject)
                {
                    popupObject.transform.localScale = Vector3.one;
                    popupObject.transform.SetParent(MainCanvas.transform, false);
                    popupObject.transform.localPosition = pos;
                    popupObject.transform.SetAsLastSibling();
                    _spawnPopupList.Add(popupObject);
                }

            }

        }



        return popupObject;
    }

    // Update is called once per frame
    void Update()
	{
        // Escape is ignored while the loading overlay is visible.
        if ((_loading == null) && Input.GetKeyDown(KeyCode.Escape))
		{
            // Popups destroyed elsewhere without ClosePopup compare equal to null under Unity's
            // overloaded ==, so they are pruned before the count is checked.
            _spawnPopupList.RemoveAll(p => p == null);
            if(0 == _spawnPopupList.Count)
            {
                Debug.Log(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                GameObject rootScene = GameSceneManager.Instance.GetCurrentRootScene();
                
                if (null != rootScene)
                    print(rootScene.name);

                string sceneName = string.Empty;
                if (null != rootScene)
                    sceneName = rootScene.name;

                // With no popup open, the root scene name picks the action: GameScene or
                // BattleGameScene shows Pause; BossStageScene or OptionScene clears every message
                // subscription and loads MainScene; any other name, or no root scene at all, shows
                // PowerMenu.
                switch (sceneName)
                {
                    case "GameScene":
                        ShowPopup(Popup.Pause);
                        break;
                    case "BattleGameScene":
                        print("냐옹");
                        ShowPopup(Popup.Pause);
                        break;
                    case "BossStageScene":
                    case "OptionScene":
                        // Clearing before the load means no Send after this point reaches handlers
                        // that were registered by the scene being left.
                        MessageManager.Instance.Clear();
                        GameSceneManager.Instance.LoadScene("MainScene");
                        break;
                    default:
                        ShowPopup(Popup.PowerMenu);
                        break;
                }
      
            }

            else
            {
                // Otherwise Escape closes the most recently spawned popup that is still alive.
                ClosePopup(_spawnPopupList[_spawnPopupList.Count - 1]);
            }

        }
    }

	/// <summary>
	/// Remove does nothing if the object was not tracked, but the object is destroyed either way.
	/// </summary>
	public void ClosePopup(GameObject popupObj)
	{
        _spawnPopupList.Remove(popupObj);
        Destroy (popupObj);
	}
}
