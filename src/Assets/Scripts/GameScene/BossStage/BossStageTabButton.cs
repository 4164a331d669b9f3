using UnityEngine;

// 보스 맵 탭 (A~E) : 그 보스 모드로 맵을 다시 깔기
public class BossStageTabButton : MonoBehaviour {
	public ModeType Mode;

	public void OnClickButton() {
		Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_PlayUI_ButtonClick);

		TempDataManager.Instance.PushData(TempDataManager.Key.Mode, Mode);
		MessageManager.Instance.Send(MessageID.BossStage_Reload, this);
	}
}
