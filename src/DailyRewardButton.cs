using UnityEngine;

// 메인 화면의 출석 보상 버튼 : 닫아도 메인 화면에 그대로
public class DailyRewardButton : MonoBehaviour {

    public void OnClickButton() {
        Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_ButtonClick, false);
        // Requires the DailyReward popup to carry a DailyRewardUI component.
        Singleton<PopupManager>.Instance.ShowPopup(PopupManager.Popup.DailyReward).GetComponent<DailyRewardUI>().MoveMainScene = false;
    }
}
