/*
 * Wraps the AdMob controller's banner, interstitial and rewarded-video calls behind one Unity
 * singleton. Init has to run once before anything else, because it starts the ad layer and
 * subscribes the private handlers below to the controller's events. A rewarded request plays at
 * once when a video is loaded. Otherwise it stores the callback, starts a load, and is played
 * later from HandleOnRewardedVideoLoaded. The handlers report the outcome through the stored
 * callback and pop the pause flag pushed before showing, while the loading popup shown for each
 * request is hidden by whichever event ends it.
 */
using SA.Common.Pattern;
using UnityEngine;

public class AdManager : Singleton<AdManager>
{
    public delegate void OnCloseInterstitial();

    public delegate void OnRewarded(bool watched);

    public enum RewardType
    {
        Diamond,
        Item
    }

    /// <summary>
    /// Handle returned by UM_AdManager for the current banner. CreateBanner, HideBanner and
    /// ShowBanner treat 0 as no banner existing.
    /// </summary>
    private int _bannerID;
    private bool _init;
    private bool _isVideoLoading;
    /// <summary>
    /// Set when a show is requested while no video is ready. HandleOnRewardedVideoLoaded then plays
    /// it with the stored callback and clears the flag.
    /// </summary>
    private bool _showReady;
    /// <summary>
    /// True from a finished load until playback starts. While it is true, LoadRewardedVideo does
    /// nothing and a show request plays immediately.
    /// </summary>
    private bool _readyVideo;
    private OnRewarded _onRewarded;
    private bool _checkReplay;
    /// <summary>
    /// Set when the reward is granted, so the close event that follows does not also report
    /// failure. The close handler resets it.
    /// </summary>
    private bool _rewarded;
    private TextAnchor _currentBannerAnchor;

    private RewardVideoBase _rewardVideoInfo;

    public static bool bFirstShowAds = false;
    private OnCloseInterstitial _closeInterstitial;

    /// <summary>
    /// In-memory copy of the PlayerPrefs value under ads_view_count, filled by LoadViewCount at
    /// Start.
    /// </summary>
    public int rewardViewCount;

    private void Start()
    {
        LoadViewCount();
    }

    /// <summary>
    /// The guard makes only the first call do work, so the event handlers are never subscribed
    /// twice. The banner anchor starts at MiddleCenter with no banner created yet.
    /// </summary>
    public void Init()
    {
        if (_init)
        {
            return;
        }

        _currentBannerAnchor = TextAnchor.MiddleCenter;
        _init = true;

        UM_AdManager.Init();

        AndroidAdMobController.Instance.OnInterstitialOpened += OnInterstitialOpened;
        AndroidAdMobController.Instance.OnInterstitialFailedLoading += OnInterstitialFailedLoading;
        AndroidAdMobController.Instance.OnInterstitialLoaded += OnInterstitialLoaded;
        AndroidAdMobController.Instance.OnInterstitialClosed += OnInterstitialClosed;
        AndroidAdMobController.Instance.OnInterstitialLeftApplication += OnInterstitialLeftApplication;

        //리워드
        AndroidAdMobController.Instance.OnRewardedVideoLoaded += HandleOnRewardedVideoLoaded;
        AndroidAdMobController.Instance.OnRewardedVideoAdFailedToLoad +=
            HandleOnRewardedVideoAdFailedToLoad;
        AndroidAdMobController.Instance.OnRewardedVideoAdClosed += HandleOnRewardedVideoAdClosed;
        AndroidAdMobController.Instance.OnRewardedVideoAdOpened += HandleRewardedVideoAdOpened;
        AndroidAdMobController.Instance.OnRewardedVideoStarted += HandleRewardedVideoStarted;
        AndroidAdMobController.Instance.OnRewardedVideoAdLeftApplication +=
            HandleRewardedVideoAdLeftApplication;
        AndroidAdMobController.Instance.OnRewarded += HandleOnRewarded;
    }

    /// <summary>
    /// Writes only the stored preference. rewardViewCount is not changed here unless the caller
    /// sets it first, as ClearViewCount does.
    /// </summary>
    public void SetViewCount(int count)
    {
        Debug.Log("Ads View Count: " + count);
        PlayerPrefs.SetInt("ads_view_count", count);
    }

    public void LoadViewCount()
    {
        rewardViewCount = PlayerPrefs.GetInt("ads_view_count", 0);

        Debug.Log("rewardViewCount: " + rewardViewCount);
    }
    /// <summary>
    /// The callback is kept until an interstitial close, left-application or load-failure event
    /// calls it once and clears it. The loading popup stays up until one of those events hides it.
    /// </summary>
    public void ShowInterstitial(OnCloseInterstitial closeInterstitial)
    {
        Debug.Log("Show Interstitial");
        _closeInterstitial = closeInterstitial;
        Singleton<PopupManager>.Instance.ShowLoading(false);
        UM_AdManager.StartInterstitialAd();
    }

    public int GetRewardVideoLeftCount()
    {
        return _rewardVideoInfo.GetRewardVideoLeftCount();
    }

    public int GetRewardVideoLeftTime()
    {
        return _rewardVideoInfo.GetRewardVideoLeftTime();
    }

    /// <summary>
    /// Rebuilds the banner only when the anchor changes or no banner exists. For example, after
    /// Init the anchor is MiddleCenter and the id is 0, so CreateBanner(MiddleCenter) still creates
    /// one. A second identical call then returns early, and CreateBanner(UpperCenter) destroys that
    /// banner and creates a new one at the top.
    /// </summary>
    public void CreateBanner(TextAnchor textAnchor)
    {
        if (_currentBannerAnchor == textAnchor && _bannerID != 0)
        {
            return;
        }

        if (_bannerID != 0)
        {
            UM_AdManager.DestroyBanner(_bannerID);
        }

        _bannerID = UM_AdManager.CreateAdBanner(textAnchor, GADBannerSize.BANNER);
        _currentBannerAnchor = textAnchor;
    }

    public void MoveUpper()
    {
        CreateBanner(TextAnchor.UpperCenter);
    }

    public void MoveLower()
    {
        CreateBanner(TextAnchor.LowerCenter);
    }

    public void HideBanner()
    {
        if (_bannerID != 0)
        {
            UM_AdManager.HideBanner(_bannerID);
        }
    }

    public void ShowBanner()
    {
        if (_bannerID != 0)
        {
            UM_AdManager.ShowBanner(_bannerID);
        }
    }

    /// <summary>
    /// Replaces the reward-video rules object with one for the given reward type and initialises
    /// it. The left-count, left-time and can-show queries, and the opened and rewarded handlers,
    /// all go through this object.
    /// </summary>
    public void SetRewardVideo(RewardType rewardType)
    {
        _rewardVideoInfo = null;

        switch (rewardType)
        {
            case RewardType.Diamond:
                _rewardVideoInfo = new RewardVideoDiamond();
                break;
            case RewardType.Item:
                _rewardVideoInfo = new RewardVideoItem();
                break;
        }

        if (_rewardVideoInfo != null)
        {
            _rewardVideoInfo.Init();
        }
    }

    /// <summary>
    /// Skips the request while a loaded video is waiting to be shown. HandleRewardedVideoStarted
    /// clears the ready flag, which lets the next load through.
    /// </summary>
    public void LoadRewardedVideo()
    {
        if (_readyVideo)
        {
            return;
        }

        _isVideoLoading = true;
        AndroidAdMobController.Instance.LoadRewardedVideo();
    }

    /// <summary>
    /// Returns false until a reward type has been set with SetRewardVideo; after that the rules
    /// object decides.
    /// </summary>
    public bool IsShowRewardedVideoAd()
    {
        if (_rewardVideoInfo == null)
        {
            return false;
        }

        return _rewardVideoInfo.IsShowRewardedVideoAd();
    }

    public void ShowNoneCoolTimeRewardedVideoAd(OnRewarded onRewarded)
    {
        Debug.Log("ShowRewardedVideoAd 1");

        // When the rules object refuses the show, the callback is neither stored nor called.
        if (!_rewardVideoInfo.IsShowRewardedVideoAd())
        {
            return;
        }

        Debug.Log("ShowRewardedVideoAd 2");

        // No video is ready, so the request and callback are remembered for the load handler, and
        // a load starts only if none is already in flight.
        if (!_readyVideo)
        {
            _showReady = true;
            _onRewarded = onRewarded;
            Singleton<PopupManager>.Instance.ShowLoading(false);

            if (!_isVideoLoading)
            {
                Debug.Log("ShowRewardedVideoAd 2-1");
                LoadRewardedVideo();
            }
            else
            {
                Debug.Log("ShowRewardedVideoAd 2-2");
                // A load is already running, so only the 10-second loading timeout is restarted.
                // Stopping all coroutines first keeps a single timer alive.
                StopAllCoroutines();
                StartCoroutine(RewardVideoLoadCheck());
            }

            return;
        }

        Debug.Log("ShowRewardedVideoAd 3");
        Singleton<PopupManager>.Instance.ShowLoading(false);
        // The pause flag pushed here is popped by the closed, failed-load and left-application
        // handlers.
        TempDataManager.Instance.PushData(TempDataManager.Key.PausePopup, 1);
        _onRewarded = onRewarded;
        Debug.Log("ShowRewardedVideoAd 4");
        AndroidAdMobController.Instance.ShowRewardedVideo();
        Debug.Log("ShowRewardedVideoAd 5");
    }

    /// <summary>
    /// Same flow as ShowNoneCoolTimeRewardedVideoAd. HandleOnRewardedVideoLoaded re-enters this
    /// method to play a deferred request.
    /// </summary>
    public void ShowRewardedVideoAd(OnRewarded onRewarded)
    {
        Debug.Log("ShowRewardedVideoAd 1");

        if (!_rewardVideoInfo.IsShowRewardedVideoAd())
        {
            return;
        }

        Debug.Log("ShowRewardedVideoAd 2");

        if (!_readyVideo)
        {
            _showReady = true;
            _onRewarded = onRewarded;
            Singleton<PopupManager>.Instance.ShowLoading(false);

            if (!_isVideoLoading)
            {
                Debug.Log("ShowRewardedVideoAd 2-1");
                LoadRewardedVideo();
            }
            else
            {
                Debug.Log("ShowRewardedVideoAd 2-2");
                StopAllCoroutines();
                StartCoroutine(RewardVideoLoadCheck());
            }

            return;
        }

        Debug.Log("ShowRewardedVideoAd 3");
        Singleton<PopupManager>.Instance.ShowLoading(false);
        TempDataManager.Instance.PushData(TempDataManager.Key.PausePopup, 1);
        _onRewarded = onRewarded;
        Debug.Log("ShowRewardedVideoAd 4");
        AndroidAdMobController.Instance.ShowRewardedVideo();
        Debug.Log("ShowRewardedVideoAd 5");
    }

    /// <summary>
    /// Hides the loading popup after 10 seconds unless HandleOnRewardedVideoLoaded first stops all
    /// coroutines on this object, which cancels it.
    /// </summary>
    private System.Collections.IEnumerator RewardVideoLoadCheck()
    {
        yield return new WaitForSeconds(10f);
        Singleton<PopupManager>.Instance.HideLoading();
    }


    /// <summary>
    /// A failed load still calls the stored close callback, so the caller carries on as if the ad
    /// had closed.
    /// </summary>
    private void OnInterstitialFailedLoading()
    {
        Debug.Log("Interstitial is failed to load");
        if (_closeInterstitial != null)
        {
            _closeInterstitial();
            _closeInterstitial = null;
        }

        Singleton<PopupManager>.Instance.HideLoading();
    }

    private void OnInterstitialOpened()
    {
    }

    private void OnInterstitialLoaded()
    {
        Debug.Log("Interstitial ad content ready");
    }

    private void OnInterstitialClosed()
    {
        if (_closeInterstitial != null)
        {
            _closeInterstitial();
            _closeInterstitial = null;
        }

        Singleton<PopupManager>.Instance.HideLoading();
    }

    private void OnInterstitialLeftApplication()
    {
        if (_closeInterstitial != null)
        {
            _closeInterstitial();
            _closeInterstitial = null;
        }

        Singleton<PopupManager>.Instance.HideLoading();
    }

    #region REWARDED_EVENTS

    /// <summary>
    /// The product name and amount carried by the controller's reward event are only logged; the
    /// reward itself goes through the rules object.
    /// </summary>
    private void HandleOnRewarded(string product, int reward)
    {
        Debug.Log("AD HandleOnRewarded 1:" + product + " 2:" + reward);
        HandleOnRewardedVideoRewarded();
    }

    /// <summary>
    /// Order matters here. The rules object records the reward first. _rewarded is set before the
    /// callback so the later close event skips its failure report. Finally, a new video is
    /// requested for the next show.
    /// </summary>
    void HandleOnRewardedVideoRewarded()
    {
        Singleton<PopupManager>.Instance.HideLoading();
        _rewardVideoInfo.HandleOnRewarded();
        _rewarded = true;
        _onRewarded(true);
        LoadRewardedVideo();
    }

    /// <summary>
    /// Resets the view count both in memory and in PlayerPrefs.
    /// </summary>
    private void ClearViewCount()
    {
        rewardViewCount = 0;
        SetViewCount(rewardViewCount);
    }

    /// <summary>
    /// Ends a rewarded show: hides loading, pops the pause flag, and reports false unless
    /// HandleOnRewardedVideoRewarded has already reported true.
    /// </summary>
    private void HandleOnRewardedVideoAdClosed()
    {

        Debug.Log("AD HandleOnRewardedVideoAdClosed");

        Singleton<PopupManager>.Instance.HideLoading();
        TempDataManager.Instance.PopData(TempDataManager.Key.PausePopup);
        _isVideoLoading = false;
        // 끝까지 보고 닫으면 이미 성공을 알렸으니 실패를 다시 알리지 않음
        if (!_rewarded)
        {
            _onRewarded(false);
        }
        _rewarded = false;
    }

    /// <summary>
    /// Cancels the loading timeout and marks the video ready. If a show was waiting, it plays now.
    /// </summary>
    private void HandleOnRewardedVideoLoaded()
    {
        StopAllCoroutines();
        _isVideoLoading = false;
        _readyVideo = true;
        if (_showReady)
        {
            //실행
            Singleton<PopupManager>.Instance.HideLoading();
            // _readyVideo is already true at this point, so this call takes the direct show path
            // with the callback stored by the earlier request.
            ShowRewardedVideoAd(_onRewarded);
            _showReady = false;
        }
    }

    /// <summary>
    /// Reports failure through the stored callback and pops the pause flag. No video is marked
    /// ready, so the next request starts a new load.
    /// </summary>
    private void HandleOnRewardedVideoAdFailedToLoad(int errorCode)
    {
        Debug.Log("AD HandleOnRewardedVideoAdFailedToLoad:" + errorCode);
        Singleton<PopupManager>.Instance.HideLoading();
        TempDataManager.Instance.PopData(TempDataManager.Key.PausePopup);
        _isVideoLoading = false;
        _onRewarded(false);
    }

    /// <summary>
    /// Leaving the app during a rewarded video is reported the same way as a failed show.
    /// </summary>
    private void HandleRewardedVideoAdLeftApplication()
    {
        Debug.Log("AD HandleRewardedVideoAdLeftApplication");
        Singleton<PopupManager>.Instance.HideLoading();
        TempDataManager.Instance.PopData(TempDataManager.Key.PausePopup);
        _isVideoLoading = false;
        _onRewarded(false);
    }

    private void HandleRewardedVideoAdOpened()
    {
        Debug.Log("AD HandleRewardedVideoAdOpened");
        _rewardVideoInfo.HandleRewardedVideoAdOpened();
    }

    /// <summary>
    /// Clears the ready flag once playback starts, because the loaded video has been used. The next
    /// LoadRewardedVideo call can then fetch another.
    /// </summary>
    private void HandleRewardedVideoStarted()
    {
        Debug.Log("AD HandleRewardedVideoStarted");
        Singleton<PopupManager>.Instance.HideLoading();
        _readyVideo = false;
    }

    #endregion

    /// <summary>
    /// Counts plays in the save file and shows an interstitial on every fourth one, starting with
    /// the first. Counts 1, 5 and 9 leave remainder 1 and show; 2, 3 and 4 do not. The callback
    /// already held is passed on, so no new close handler is registered.
    /// </summary>
    public void Start_Interstitial_Ad()
    {
        JYSaveFile saveFile = Singleton<JYSaveFile>.Instance;
        int cnt = ++saveFile.GamePlayClickCount;
        if (cnt % 4 == 1)
        {
            ShowInterstitial(_closeInterstitial);
        }
    }

    /// <summary>
    /// Shows an interstitial without counting, again passing on the callback already held.
    /// </summary>
    public void Show_Interstitial_Ad()
    {
        ShowInterstitial(_closeInterstitial);
    }
}
