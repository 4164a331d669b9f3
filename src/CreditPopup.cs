/*
 * Plays a click sound and closes the credits popup.
 */
using UnityEngine;

public class CreditPopup : MonoBehaviour
{
	public void OnClickClose()
	{
		Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_PlayUI_ButtonClick);
		Singleton<PopupManager>.Instance.ClosePopup(this.gameObject);
	}
}
