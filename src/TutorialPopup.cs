using UnityEngine;

// 튜토리얼 (Prefabs/Tutorial) 닫기 : 노멀 모드 버튼이 모드를 넣고 띄웠으면 그 버튼처럼 게임으로 (옵션에서 띄우면 모드가 빠져 있음)
public class TutorialPopup : MonoBehaviour
{
    public void OnClickClose()
    {
        Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_ButtonClick, false);
        Destroy(gameObject);

        if (ModeType.None != (ModeType)TempDataManager.Instance.GetData(TempDataManager.Key.Mode))
        {
            AnalyticsManager.Instance.SendView(AnalyticsManager.SceneName.GamePlay_Normal);
            Singleton<GameSceneManager>.Instance.LoadScene("GameScene");
            Singleton<AdManager>.Instance.Start_Interstitial_Ad();
        }
    }
}
