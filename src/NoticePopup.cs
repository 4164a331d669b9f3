/*
 * Message box with either an OK button or a Yes/No pair. The chosen answer goes to an optional
 * callback, and then the popup closes itself through PopupManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoticePopup : MonoBehaviour
{
	public enum ButtonType
	{
		OK,
		YesOrNo,
	}

	public delegate void ButtonCallback(bool yes);

	public Text Message;
	public GameObject OKButton;
	public GameObject YesButton;
	public GameObject NoButton;

	ButtonCallback _callback;

	public void Set(ButtonType buttonType, string text, ButtonCallback callback)
	{
		Debug.Log("Notice: " + text);
		Message.text = text;
		_callback = callback;

		OKButton.SetActive(buttonType == ButtonType.OK);
		YesButton.SetActive(buttonType == ButtonType.YesOrNo);
		NoButton.SetActive(buttonType == ButtonType.YesOrNo);
	}

	public void OnClickOK()
	{
		// OK counts as yes, so the callback receives true.
		Answer(true);
	}

	public void OnClickYes()
	{
		Answer(true);
	}

	public void OnClickNo()
	{
		Answer(false);
	}

	void Answer(bool yes)
	{
		Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_ButtonClick);

		if (null != _callback)
			_callback(yes);

		Singleton<PopupManager>.Instance.ClosePopup(gameObject);
	}
}
