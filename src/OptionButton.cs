/*
 * A click plays the click sound, logs the option view and clears MessageManager before loading
 * OptionScene.
 */
using UnityEngine;

// 메인 화면의 옵션 버튼
public class OptionButton : MonoBehaviour {

    public void OnClickButton() {
        Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_ButtonClick, false);
        AnalyticsManager.Instance.SendView(AnalyticsManager.SceneName.OptionScene);
        MessageManager.Instance.Clear();
        Singleton<GameSceneManager>.Instance.LoadScene("OptionScene");
    }
}
