using UnityEngine;

// 메인 화면의 URL 배너 버튼 : 웹뷰 배너
public class UrlBannerButton : MonoBehaviour {

    public void OnClickButton() {
        Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_ButtonClick, false);
        // The close callback only logs.
        Singleton<PopupManager>.Instance.ShowWebView(delegate { Debug.Log("UrlBanner closed"); });
    }
}
