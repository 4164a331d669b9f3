/*
 * Reward notice that fills the message, item text and icon, then slides along local X to 0 over
 * 0.3 seconds on unscaled time, so it still moves when Time.timeScale is 0.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RewardGetItemPopup : MonoBehaviour
{
	public Text Message;
	public Text ItemText;
	public Image Icon;

	public void SetInfo(string message, string itemText, string iconName, ItemID itemID)
	{
		Message.text = message;
		ItemText.text = itemText;
		Icon.sprite = ResourceManager.Instance.GetIcon(iconName);

		// 화면 밖(800,0)에서 가운데로 들어온다
		transform.DOLocalMoveX(0f, 0.3f).SetUpdate(true);
	}

	public void OnClickClose()
	{
		Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_ButtonClick);
		Singleton<PopupManager>.Instance.ClosePopup(gameObject);
	}
}
