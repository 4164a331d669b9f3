/*
 * Plays a click sound, sends an analytics view, clears pending messages, then loads the main
 * scene.
 */
using UnityEngine;

public class BossStageBackButton : MonoBehaviour {

	public void OnClickButton() {
		Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_PlayUI_ButtonClick);

		AnalyticsManager.Instance.SendView("메인");
		MessageManager.Instance.Clear ();
		Singleton<GameSceneManager>.Instance.LoadScene ("MainScene");
	}
}
