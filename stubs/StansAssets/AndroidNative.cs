// Stand-in for Stan's Assets Android Native / Ultimate Mobile classes (device id, AdMob, Google Analytics, Facebook, share intents).
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AndroidNativeUtility : SA.Common.Pattern.Singleton<AndroidNativeUtility>
{
	public static event System.Action<string> OnAndroidIdLoaded = delegate { };

	// Answers at once with a stable id, generated once and kept in PlayerPrefs.
	public void LoadAndroidId()
	{
		string id = PlayerPrefs.GetString("SA_AndroidId", string.Empty);
		if (string.IsNullOrEmpty(id))
		{
			// The GUID without dashes is 32 hex digits; cutting it keeps 16, the length of a real
			// Android ID.
			id = System.Guid.NewGuid().ToString("N").Substring(0, 16);
			PlayerPrefs.SetString("SA_AndroidId", id);
		}
		OnAndroidIdLoaded(id);
	}
}

/// <summary>
/// Only BANNER exists here; the real enum also has other sizes.
/// </summary>
public enum GADBannerSize { BANNER }

// Banners keep their state and print; the interstitial goes through AndroidAdMobController.
public static class UM_AdManager
{
	private static readonly Dictionary<int, bool> _banners = new Dictionary<int, bool>();
	private static int _lastId;

	public static void Init() { Debug.Log("[ads] init"); }

	public static void StartInterstitialAd() { AndroidAdMobController.Instance.StartInterstitialAd(); }

	public static int CreateAdBanner(TextAnchor anchor, GADBannerSize size = GADBannerSize.BANNER)
	{
		_banners[++_lastId] = true;
		Debug.Log("[ads] banner " + _lastId + " shown (" + size + ", " + anchor + ")");
		return _lastId;
	}

	public static void ShowBanner(int id) { SetBanner(id, true, "shown"); }
	public static void HideBanner(int id) { SetBanner(id, false, "hidden"); }

	public static void DestroyBanner(int id)
	{
		if (_banners.Remove(id)) Debug.Log("[ads] banner " + id + " destroyed");
	}

	private static void SetBanner(int id, bool visible, string what)
	{
		if (!_banners.ContainsKey(id)) return;
		_banners[id] = visible;
		Debug.Log("[ads] banner " + id + " " + what);
	}
}

// AdMob without network: loads complete next frame, shown ads are watched and closed on the frames after.
public class AndroidAdMobController : SA.Common.Pattern.Singleton<AndroidAdMobController>
{
	public event System.Action OnInterstitialLoaded = delegate { };
	public event System.Action OnInterstitialFailedLoading = delegate { };
	public event System.Action OnInterstitialOpened = delegate { };
	public event System.Action OnInterstitialClosed = delegate { };
	public event System.Action OnInterstitialLeftApplication = delegate { };

	public event System.Action OnRewardedVideoLoaded = delegate { };
	public event System.Action<int> OnRewardedVideoAdFailedToLoad = delegate { };
	public event System.Action OnRewardedVideoAdOpened = delegate { };
	public event System.Action OnRewardedVideoStarted = delegate { };
	public event System.Action OnRewardedVideoAdClosed = delegate { };
	public event System.Action OnRewardedVideoAdLeftApplication = delegate { };
	public event System.Action<string, int> OnRewarded = delegate { };

	private bool _videoLoaded;

	public void StartInterstitialAd() { StartCoroutine(Interstitial()); }

	private IEnumerator Interstitial()
	{
		yield return null;
		Debug.Log("[ads] interstitial loaded");
		OnInterstitialLoaded();
		Debug.Log("[ads] interstitial shown");
		OnInterstitialOpened();
		yield return null;
		Debug.Log("[ads] interstitial closed");
		OnInterstitialClosed();
	}

	public void LoadRewardedVideo() { StartCoroutine(LoadVideo()); }

	private IEnumerator LoadVideo()
	{
		yield return null;
		_videoLoaded = true;
		Debug.Log("[ads] rewarded video loaded");
		OnRewardedVideoLoaded();
	}

	public void ShowRewardedVideo()
	{
		if (!_videoLoaded)
		{
			Debug.Log("[ads] rewarded video not loaded");
			return;
		}
		_videoLoaded = false;
		StartCoroutine(ShowVideo());
	}

	private IEnumerator ShowVideo()
	{
		yield return null;
		Debug.Log("[ads] rewarded video shown");
		OnRewardedVideoAdOpened();
		OnRewardedVideoStarted();
		yield return null;
		Debug.Log("[ads] rewarded video watched: reward Reward x1");
		// The reward is always "Reward" x1 here, while AdMob passes the type and amount set for
		// the ad unit.
		OnRewarded("Reward", 1);
		Debug.Log("[ads] rewarded video closed");
		OnRewardedVideoAdClosed();
	}
}

public class AndroidGoogleAnalytics : SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>
{
	public void StartTracking() { Debug.Log("[analytics] google: tracking started"); }
	public void SendView(string appScreen) { Debug.Log("[analytics] google view: " + appScreen); }
	public void SendEvent(string category, string action, string label) { Debug.Log("[analytics] google event: " + category + " / " + action + " / " + label); }
}

public class FB_Result
{
	public FB_Result(bool isSucceeded, string error) { IsSucceeded = isSucceeded; Error = error; }
	public bool IsSucceeded { get; private set; }
	public string Error { get; private set; }
}

public class FB_LoginResult : FB_Result { public FB_LoginResult(bool ok, string error) : base(ok, error) { } }
public class FB_PostResult : FB_Result { public FB_PostResult(bool ok, string error) : base(ok, error) { } }

// Facebook answered locally: login always succeeds and is remembered in PlayerPrefs, like a kept access token.
public class SPFacebook : SA.Common.Pattern.Singleton<SPFacebook>
{
	public static event System.Action OnInitCompleteAction = delegate { };
	public static event System.Action<FB_LoginResult> OnAuthCompleteAction = delegate { };
	public static event System.Action<FB_PostResult> OnPostingCompleteAction = delegate { };

	public bool IsLoggedIn { get { return PlayerPrefs.GetInt("SA_FacebookLoggedIn", 0) == 1; } }

	public void Init()
	{
		Debug.Log("[facebook] init");
		OnInitCompleteAction();
	}

	public void Login(params string[] scopes)
	{
		PlayerPrefs.SetInt("SA_FacebookLoggedIn", 1);
		Debug.Log("[facebook] logged in");
		OnAuthCompleteAction(new FB_LoginResult(true, string.Empty));
	}

	public void Logout()
	{
		PlayerPrefs.SetInt("SA_FacebookLoggedIn", 0);
		Debug.Log("[facebook] logged out");
	}

	public void PostImage(string caption, Texture2D image)
	{
		Debug.Log("[facebook] image posted: " + caption);
		// Nothing is uploaded, yet the post is always reported as successful.
		OnPostingCompleteAction(new FB_PostResult(true, string.Empty));
	}
}

public static class AndroidSocialGate
{
	/// <summary>
	/// Both overloads only log; no Android share chooser opens, unlike the real share intent.
	/// </summary>
	public static void StartShareIntent(string caption, string message, string packageNamePattern = "")
	{
		Debug.Log("[share] " + caption + ": " + message + " (" + packageNamePattern + ")");
	}

	public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern = "")
	{
		Debug.Log("[share] " + caption + ": " + message + " with image (" + packageNamePattern + ")");
	}
}
