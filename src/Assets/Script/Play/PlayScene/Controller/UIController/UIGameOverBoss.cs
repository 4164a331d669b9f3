/*
 * Boss-fight game-over panel that shows the boss name, long scores and the turns a continue
 * grants. Continue sends the same Play_Boss_Continue message as the other game-over panel; home
 * returns to BossStageScene.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 보스전 게임 오버 (이어하기)
/// </summary>
public class UIGameOverBoss : MonoBehaviour
{
    public Text BossName;
    public Text Score;
    public Text BestScore;
    public Text ContinueTurn;

    public void SetInfo(string bossName, long score, long bestScore, int continueTurn)
    {
        BossName.text = bossName;
        Score.text = score.ToString();
        BestScore.text = bestScore.ToString();
        // The grant is shown with a plus sign, so a continueTurn of 5 reads "+5".
        ContinueTurn.text = "+" + continueTurn;
    }

    /// <summary>
    /// 이어하기: 턴 추가
    /// </summary>
    public void OnClickContinue()
    {
        Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_PlayUI_ButtonClick);
        gameObject.SetActive(false);
        MessageManager.Instance.Send(MessageID.Play_Boss_Continue, this, BossDataManager.ContinueTurn);
    }

    public void OnClickHome()
    {
        Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_PlayUI_ButtonClick);
        StageSaveManager.Instance.Clear();      // 끝난 판은 이어하기 대상이 아님
        MessageManager.Instance.Clear();
        // Home leads back to the boss map rather than to MainScene.
        Singleton<GameSceneManager>.Instance.LoadScene("BossStageScene");
    }
}
