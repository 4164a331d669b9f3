using UnityEngine;

// 아이템 / 보스 스테이지 / 배틀 모드 버튼 : 모드, 씬, 분석 화면 이름은 인스펙터에서
public class ModeButton : MonoBehaviour {
    public ModeType Mode;
    public string SceneName;
    public string ViewName;

    public void OnClickButton() {
        // The mode is stored before LoadScene is called, so it is already in place for the loaded
        // scene.
        TempDataManager.Instance.PushData(TempDataManager.Key.Mode, Mode);
        Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_ButtonClick, false);
        MessageManager.Instance.Clear();
        AnalyticsManager.Instance.SendView(ViewName);
        Singleton<GameSceneManager>.Instance.LoadScene(SceneName);
    }
}
