/*
 * Fills a game-over panel with score, best score and turn count, and handles its two buttons:
 * continue hides the panel and sends Play_Boss_Continue with BossDataManager.ContinueTurn, while
 * home clears MessageManager and loads MainScene.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 노멀/아이템 모드 게임오버
/// </summary>
public class UIGameOver : MonoBehaviour
{
    public Text Score;
    public Text BestScore;
    public Text Turn;

    public void SetScore(int score, int best, int turn)
    {
        Score.text = score.ToString();
        BestScore.text = best.ToString();
        Turn.text = turn.ToString();
    }

    /// <summary>
    /// 계속하기 : 위 여섯 줄 파괴 후 계속
    /// </summary>
    public void OnClickContinue()
    {
        Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_PlayUI_ButtonClick);
        // The panel is deactivated before the send, so a handler that shows it again during Send
        // is not undone afterwards.
        gameObject.SetActive(false);
        MessageManager.Instance.Send(MessageID.Play_Boss_Continue, this, BossDataManager.ContinueTurn);
    }

    public void OnClickHome()
    {
        Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_PlayUI_ButtonClick);
        MessageManager.Instance.Clear();
        Singleton<GameSceneManager>.Instance.LoadScene("MainScene");
    }
}
