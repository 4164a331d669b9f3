using UnityEngine;

// 메인 화면의 아이템 상점 버튼
public class ItemShopButton : MonoBehaviour {

    /// <summary>
    /// The click sound and the view analytics are sent before the popup opens.
    /// </summary>
    public void OnClickButton() {
        Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_ButtonClick, false);
        AnalyticsManager.Instance.SendView(AnalyticsManager.SceneName.ItemShop);
        Singleton<PopupManager>.Instance.ShowPopup(PopupManager.Popup.ItemShopPopup);
    }
}
