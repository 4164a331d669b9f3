using UnityEngine;

/// <summary>
/// 일시 정지 팝업
/// </summary>
public class PausePopup : MonoBehaviour
{
	void OnEnable()
	{
		TimeManager.Instance.Pause();
	}

	// 닫히면 (계속하기, Escape) 게임 재개
	void OnDisable()
	{
		TimeManager.Instance.Resume();
		MessageManager.Instance.Send(MessageID.Play_Resume, this, null);
	}

	public void OnClickResume()
	{
		Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_PlayUI_ButtonClick);
		Singleton<PopupManager>.Instance.ClosePopup(gameObject);
	}

	// 판은 Play_Save_BrickInfo 로 이미 저장됨
	public void OnClickHome()
	{
		Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_PlayUI_ButtonClick);
		MessageManager.Instance.Clear();
		Singleton<GameSceneManager>.Instance.LoadScene("MainScene");
	}
}
