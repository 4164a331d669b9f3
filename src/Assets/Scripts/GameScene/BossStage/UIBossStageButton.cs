/*
 * One button on the boss map. SetStageInfo fills the icon, name, clear time, stars and lock state.
 * A click stores the mode and boss ID in TempDataManager, remembers the boss number in PlayerPrefs
 * and then loads GameScene.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBossStageButton : MonoBehaviour {

	public Image Icon;
	public Text StageName;
	public Text ClearTime;
	public GameObject[] Stars;
	public GameObject Lock;
	public Button Button;

	private int _bossID;
	private bool _enable;

	public void SetStageInfo(int bossID, Sprite icon, string name, int starCount, string clearTime, int clearShotCount, bool enable) {
		_bossID = bossID;
		_enable = enable;
		gameObject.name = "Stage" + bossID;

		Icon.sprite = icon;
		StageName.text = name;
		ClearTime.text = clearTime;
		for (int i = 0; i < Stars.Length; ++i) {
			// Stars fill from the left: a starCount of 2 with three stars shows the first two, and
			// 0 shows none.
			Stars[i].SetActive(i < starCount);
		}
		Lock.SetActive(!enable);
		Button.interactable = enable;
	}

	public void OnClickButton() {
		if (!_enable) {
			return;
		}

		Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_PlayUI_ButtonClick);

		BossData bossData = BossDataManager.Instance.GetBossData(_bossID);
		// The mode name is "Boss" plus bossData.Type; Enum.Parse throws ArgumentException if that
		// string names no ModeType member.
		ModeType mode = (ModeType)System.Enum.Parse(typeof(ModeType), "Boss" + bossData.Type);
		TempDataManager.Instance.PushData(TempDataManager.Key.Mode, mode);
		TempDataManager.Instance.PushData(TempDataManager.Key.BossID, _bossID);
		PlayerPrefs.SetInt("LastPlayed" + mode + "Number", bossData.Number);

		MessageManager.Instance.Send(MessageID.BossStage_Loading, this, null);
		MessageManager.Instance.Clear();
		Singleton<GameSceneManager>.Instance.LoadScene("GameScene");
	}
}
