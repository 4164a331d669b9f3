/*
 * Yes/no popup for a reward. SetRewardCount shows the amount, and either answer goes to the
 * optional callback before the popup closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardPopup : MonoBehaviour
{
	public delegate void ButtonCallback(bool yes);

	public Text RewardCount;

	ButtonCallback _callback;

	public void Set(ButtonCallback callback)
	{
		_callback = callback;
	}

	public void SetRewardCount(int count)
	{
		// A count of 3 reads "x 3".
		RewardCount.text = "x " + count;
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
