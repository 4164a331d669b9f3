/*
 * Runs start-up as a chain of callbacks. Start begins UserManager.Init, its result starts the
 * GameSparks login, and only that second result runs the remaining setup and chooses where to go.
 */
using UnityEngine;

// 로고 씬: 유저 로그인과 광고/SNS/분석 초기화 후, 출석 보상이 있으면 보상 팝업(닫으면 메인), 없으면 메인 씬으로
public class LogoController : MonoBehaviour {

	public long GameVersion = 1;

	private void Start() {
		UserManager.Instance.Init (GameVersion, ResultLogin);
	}

	private void ResultLogin(bool loginSucceed, bool forceUpdate) {
		UserManager.Instance.LoginGameSpark (ResultGameSpark);
	}

	private void ResultGameSpark(bool succeed) {
		AnalyticsManager.Instance.Init (UserManager.Instance.UserID, GameVersion.ToString ());
		AnalyticsManager.Instance.GoogleAnalyticsStartTracking ();
		Singleton<AdManager>.Instance.Init ();
		Singleton<SNSManager>.Instance.Init ();
		Singleton<PopupManager>.Instance.Init ();
		UserManager.Instance.CheckDailyAdReward ();
		// When a daily reward is due, no scene is loaded here; leaving the logo scene is left to
		// the DailyReward popup.
		if (UserManager.Instance.CheckDailyReward ()) {
			Singleton<PopupManager>.Instance.ShowPopup (PopupManager.Popup.DailyReward);
		} else {
			Singleton<GameSceneManager>.Instance.LoadScene ("MainScene");
		}
	}
}
