/*
 * Fills the boss clear panel and handles its two exits. SetInfo reads the current boss ID from
 * TempDataManager to count stars, formats the clear time and shows the reward and next button.
 * OnClickNext pushes the next boss's mode and ID, and both buttons clear the resume slot and
 * message subscriptions before loading a scene.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 보스전 클리어
/// </summary>
public class UIGameClearBoss : MonoBehaviour
{
    public Text BossName;
    public Text ClearTime;
    public Text Score;
    public GameObject[] Stars;
    public GameObject Reward;
    public Text RewardName;
    public Image RewardIcon;
    public GameObject NextButton;

    private int _nextBossID;

    public void SetInfo(string bossName, int clearTime, long score, int nextBossID, int shotCount, string rewardName, Sprite rewardIcon)
    {
        int currentBossID = (int)TempDataManager.Instance.GetData(TempDataManager.Key.BossID);
        // Stars come from the current boss's table for the given shot count, and that many star
        // objects are switched on from the left.
        int starCount = BossDataManager.Instance.GetBossData(currentBossID).StarCount(shotCount);
        System.TimeSpan t = System.TimeSpan.FromSeconds(clearTime);

        BossName.text = bossName;
        // Example: 3725 seconds shows as 01:02:05.
        ClearTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds);
        Score.text = score.ToString();
        for (int i = 0; i < Stars.Length; i++)
        {
            Stars[i].SetActive(i < starCount);
        }

        // The reward block appears only when a reward name was given.
        Reward.SetActive(!string.IsNullOrEmpty(rewardName));
        RewardName.text = rewardName;
        RewardIcon.sprite = rewardIcon;

        _nextBossID = nextBossID;
        // The next button appears only when data exists for the next boss ID.
        NextButton.SetActive(null != BossDataManager.Instance.GetBossData(nextBossID));
    }

    /// <summary>
    /// 다음 스테이지
    /// </summary>
    public void OnClickNext()
    {
        // Re-checks the next boss in case the button was pressed without valid data.
        BossData bossData = BossDataManager.Instance.GetBossData(_nextBossID);
        if (null == bossData)
        {
            return;
        }

        Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_PlayUI_ButtonClick);
        // The mode is parsed from "Boss" plus the boss type; Enum.Parse throws if no ModeType has
        // that name.
        ModeType mode = (ModeType)System.Enum.Parse(typeof(ModeType), "Boss" + bossData.Type);
        TempDataManager.Instance.PushData(TempDataManager.Key.Mode, mode);
        TempDataManager.Instance.PushData(TempDataManager.Key.BossID, _nextBossID);
        // Stores the stage number under a key built from the mode name.
        PlayerPrefs.SetInt("LastPlayed" + mode + "Number", bossData.Number);
        // The next stage starts fresh, and message subscriptions are cleared before the scene
        // loads so handlers from this scene are not called.
        StageSaveManager.Instance.Clear();
        MessageManager.Instance.Clear();
        Singleton<GameSceneManager>.Instance.LoadScene("GameScene");
    }

    public void OnClickHome()
    {
        Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_PlayUI_ButtonClick);
        StageSaveManager.Instance.Clear();      // 끝난 판은 이어하기 대상이 아님
        MessageManager.Instance.Clear();
        Singleton<GameSceneManager>.Instance.LoadScene("BossStageScene");
    }
}
