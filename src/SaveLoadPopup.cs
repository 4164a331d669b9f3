/*
 * Saves or loads the UserManager save string under a PlayerPrefs key built from the account given
 * to Set. Each action logs an analytics event, shows a notice popup and then closes; a load with
 * nothing stored only shows the notice and stays open.
 */
using UnityEngine;
using UnityEngine.UI;

// 계정별 저장 슬롯(클라우드 저장 대신 PlayerPrefs)에 UserManager 데이터를 저장/불러오기
public class SaveLoadPopup : MonoBehaviour
{
	public Text Account;

	string _account = string.Empty;

	/// <summary>
	/// The account "player1" gives the key "CloudSave_player1"; Set must run before any save or
	/// load.
	/// </summary>
	string SaveKey { get { return "CloudSave_" + _account; } }

	public void Set(string account)
	{
		_account = account;
		Account.text = account;
	}

	public void OnClickSave()
	{
		AnalyticsManager.Instance.SendEvent(AnalyticsManager.ActionName.Save, AnalyticsManager.LabelName.Google);
		Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_ButtonClick);

		// This overwrites whatever was saved before under the same key.
		PlayerPrefs.SetString(SaveKey, UserManager.Instance.GetSaveData());
		Singleton<PopupManager>.Instance.ShowNoticePopup(NoticePopup.ButtonType.OK, "Save complete", null);
		Singleton<PopupManager>.Instance.ClosePopup(gameObject);
	}

	public void OnClickLoad()
	{
		AnalyticsManager.Instance.SendEvent(AnalyticsManager.ActionName.Load, AnalyticsManager.LabelName.Google);
		Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_ButtonClick);

		string data = PlayerPrefs.GetString(SaveKey, string.Empty);
		// An empty stored string is treated the same as no save.
		if (string.IsNullOrEmpty(data))
		{
			Singleton<PopupManager>.Instance.ShowNoticePopup(NoticePopup.ButtonType.OK, "No saved data", null);
			return;
		}

		UserManager.Instance.OverwriteData(data);
		Singleton<PopupManager>.Instance.ShowNoticePopup(NoticePopup.ButtonType.OK, "Load complete", null);
		Singleton<PopupManager>.Instance.ClosePopup(gameObject);
	}

	public void OnClickClose()
	{
		Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_ButtonClick);
		Singleton<PopupManager>.Instance.ClosePopup(gameObject);
	}
}
