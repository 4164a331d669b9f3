/*
 * Sends screen views, user events and purchases to Firebase, Google Analytics and GameAnalytics
 * from one shared instance. The nested classes hold the Korean display strings used as scene,
 * action and label names. Firebase receives nothing until Init has created its wrapper, while the
 * Google Analytics and GameAnalytics calls here are made regardless. GetCurrentSceneName maps the
 * active Unity scene, plus the mode stored in TempDataManager for boss and game scenes, to the
 * scene name used as the event category.
 */
using Toast.Analytics;
using SA.Common.Pattern;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AnalyticsManager
{
    public class SceneName
    {
        public const string Logo = "로고";
        public const string Agree = "약관동의";
        public const string Main = "메인";
        /// <summary>
        /// Ends with a colon because GetCurrentSceneName appends the boss mode name to it;
        /// GamePlay_Boss works the same way.
        /// </summary>
        public const string BossStage = "보스 스테이지:";
        public const string GamePlay_Normal = "게임 플레이(노멀)";
        public const string GamePlay_Item = "게임 플레이(아이템)";
        public const string GamePlay_Battle = "게임 플레이(배틀)";
        public const string GamePlay_Boss = "게임 플레이 보스:";
        public const string ItemShop = "아이템 상점";
        public const string OptionScene = "옵션";
        public const string LoadingScene = "로딩";
    }

    public class ActionName
    {
        public const string SNS_Logout = "소셜 로그아웃";
        public const string SNS_Login = "소셜 로그인";
        public const string Leaderboard = "리더보드";
        public const string Achievement = "업적";
        public const string SaveAndLoad = "저장 및 불러오기";
        public const string Save = "저장";
        public const string Load = "불러오기";
        public const string Game_Rating = "평점달기";
        public const string MoreGame = "다른게임보기";
        public const string DailyReward = "일일보상";
        public const string Share = "공유하기";
        public const string CharacterEffect = "캐릭터효과";
        public const string Reward = "보상";
        public const string Skip = "스킵";
        public const string ItemBuy = "아이템 구매";
        public const string Mute = "음소거";
        public const string BallBuy = "공 구매";
        public const string SpecialItemBuy = "스페셜 아이템 구매";
        public const string StageSelect = "스테이지 선택";
        public const string OneShotAllClear = "원샷 올 클리어";
        public const string TwoShotAllClear = "투샷 올 클리어";
        public const string ThreeShotAllClear = "쓰리샷 올 클리어";
        public const string BossClearReward = "보스 클리어 보상";
        public const string SelectedItem = "선택한 아이템";
        public const string SelectedBall = "선택한 공";
        public const string Pause = "멈춤";
        public const string Restart = "다시하기";
        public const string ItemShop = "아이템상점";
        public const string Main = "메인";
        public const string Coupon = "쿠폰";
        public const string Credit = "크레딧";
        public const string PushNotice = "푸시알림";
        public const string GameQuit = "게임종료";
        public const string Continue = "이어하기";
        public const string NextBoss = "다음보스";
        public const string BallReset = "공 모으기";
        public const string ItemUse = "아이템사용";
        public const string NormalScore = "노멀모드 점수";
        public const string ItemScore = "아이템모드 점수";
        public const string Purchase = "다이아몬드 구매";
        public const string UrlBanner = "Url 배너";
    }

    public class LabelName
    {
        public const string Facebook = "페이스북";
        public const string Google = "구글";
        public const string Apple = "애플";
        public const string Velrovo = "모비릭스";
        public const string DailyReward = "일일보상";
        public const string MuteOn = "음소거 On";
        public const string MuteOff = "음소거 Off";
        public const string ScreenShot = "스크린 샷";
        public const string Video = "비디오";
        public const string VideoReward = "비디오(보석) 보상";
        public const string VideoRewardItem = "비디오(아이템) 보상";
        public const string PushOn = "푸시 On";
        public const string PushOff = "푸시 Off";
        public const string EffectOn = "이펙트 On";
        public const string EffectOff = "이펙트 Off";
        
    }

    private bool _init;
    private GameFirebaseAnalytics _firebaseAnalytics;

    /// <summary>
    /// Created eagerly; Init still has to be called before events reach Firebase.
    /// </summary>
    public static AnalyticsManager Instance = new AnalyticsManager();

    public AnalyticsManager()
    {

    }

    /// <summary>
    /// Separate from Init; only starts Google Analytics tracking.
    /// </summary>
    public void GoogleAnalyticsStartTracking()
    {
        AndroidGoogleAnalytics.Instance.StartTracking();

    }

    /// <summary>
    /// Only the first call takes effect, so a later call with another user id is ignored. It sets
    /// the Firebase user property, starts GameAnalytics with the game version, sets its user id,
    /// and records an activation.
    /// </summary>
    public void Init(string userId, string gameVersion)
    {
        if (_init)
        {
            return;
        }
        Debug.Log("Analytics Init:" + userId);
        _init = true;
        _firebaseAnalytics = new GameFirebaseAnalytics();
        _firebaseAnalytics.SetUserProperty("User", userId);
        GameAnalytics.initializeSdk("YOUR_ANALYTICS_APP_ID", "YOUR_ANALYTICS_COMPANY_ID", gameVersion, true);
        GameAnalytics.setUserId(userId, false);
        GameAnalytics.traceActivation();
    }

    /// <summary>
    /// Returns an empty string for any scene not listed. In GameScene, the Normal and Item modes
    /// have fixed names, and any other mode is appended to the boss prefix. For example, a BossC
    /// mode gives the boss play name followed by BossC.
    /// </summary>
    public string GetCurrentSceneName()
    {
        string sceneName = string.Empty;

        switch (SceneManager.GetActiveScene().name)
        {
            case "LogoScene":
                sceneName = SceneName.Logo;
                break;
            case "AgreeScene":
                sceneName = SceneName.Agree;
                break;
            case "MainScene":
                sceneName = SceneName.Main;
                break;
            case "OptionScene":
                sceneName = SceneName.OptionScene;
                break;
            case "BossStageScene":
                ModeType bossModeType = (ModeType)TempDataManager.Instance.GetData(TempDataManager.Key.Mode);
                sceneName = SceneName.BossStage + bossModeType.ToString();
                break;
            case "GameScene":
                ModeType modeType = (ModeType)TempDataManager.Instance.GetData(TempDataManager.Key.Mode);

                if (modeType == ModeType.Normal)
                {
                    sceneName = SceneName.GamePlay_Normal;
                }
                else if(modeType == ModeType.Item)
                {
                    sceneName = SceneName.GamePlay_Item;
                }
                else
                {
                    sceneName = SceneName.GamePlay_Boss + modeType.ToString();
                }
                break;
        }

        return sceneName;
    }

    public void SendView(string sceneName)
    {
        if (_firebaseAnalytics != null)
        {
            // Firebase gets a ViewChange event whose parameter is a hand-built JSON string holding
            // the scene; Google Analytics gets the view name directly.
            _firebaseAnalytics.LogEvent("ViewChange", "{\"Scene\":\"" + sceneName + "\"}");
        }

        AndroidGoogleAnalytics.Instance.SendView(sceneName);
    }

    /// <summary>
    /// Uses the current screen's name as the category.
    /// </summary>
    public void SendEvent(string action, string label)
    {
        SendEvent(GetCurrentSceneName(), action, label);
    }
    
    //현재 화면 구분 없이 바로 보내는 메서드
    public void SendEvent(string category, string action, string label)
    {
        // The JSON payload is built by concatenation for Firebase only. The same three values go
        // to Google Analytics and to GameAnalytics as an event.
        string json = "{\"Category\":\"" + category + "\",\"Action\":\"" + action + "\",\"Label\":\"" + label + "\"}";

        if (_firebaseAnalytics != null)
        {
            _firebaseAnalytics.LogEvent("Event", json);
        }

        AndroidGoogleAnalytics.Instance.SendEvent(category, action, label);
        GameAnalytics.traceEvent("event", category, action, label, 0d, 0);
    }

    /// <summary>
    /// Records revenue in GameAnalytics, passing the price for both amounts in KRW. It then logs
    /// the SKU to Firebase and sends it to Google Analytics as a Purchase action under the current
    /// scene.
    /// </summary>
    public void Purchase(string sku, int price)
    {
        Debug.Log(" PurchaseGame Analytics");
        //매출
        GameAnalytics.tracePurchase(sku, price, price, "KRW", 0);

        if (_firebaseAnalytics != null)
        {
            Debug.Log(" _firebaseAnalytics Analytics");
            _firebaseAnalytics.LogEvent("Purchase", "{\"item\":\"" + sku + "\"}");
        }

        Debug.Log(" AndroidGoogleAnalytics Analytics");
        AndroidGoogleAnalytics.Instance.SendEvent(GetCurrentSceneName(), ActionName.Purchase, sku);

    }
}
