/*
 * Unity button script that shows the stored normal-mode best score when it starts and, on click,
 * records normal mode as the chosen mode before possibly starting the game scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class NormalModeButton : MonoBehaviour {
    public Text NormalModeBestScoreValue;

    public void Start() {
        NormalModeBestScoreValue.text = UserManager.Instance.NormalModeBestScore.ToString();
    }

    public void OnClickButton() {
        TempDataManager.Instance.PushData(TempDataManager.Key.Mode,ModeType.Normal);
        Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_ButtonClick, false);
        MessageManager.Instance.Clear();
        // The view report, game scene load and interstitial ad run only when TutorialCheck returns
        // false.
        if (!Singleton<TutorialManager>.Instance.TutorialCheck())
        {       
            AnalyticsManager.Instance.SendView("게임 플레이(노멀)");
            Singleton<GameSceneManager>.Instance.LoadScene("GameScene");
            Singleton<AdManager>.Instance.Start_Interstitial_Ad();
        }
    }
}
