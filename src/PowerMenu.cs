/*
 * Quit-confirm popup: yes quits the application after the click sound, and no only closes the
 * popup through PopupManager.
 */
using UnityEngine;

/// <summary>
/// 게임 종료 확인 팝업
/// </summary>
public class PowerMenu : MonoBehaviour
{
	public void OnClickYes()
	{
		Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_ButtonClick);
		Application.Quit();
	}

	public void OnClickNo()
	{
		Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_ButtonClick);
		Singleton<PopupManager>.Instance.ClosePopup(gameObject);
	}
}
