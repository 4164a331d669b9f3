/*
 * Tracks a daily rewarded-ad quota and a cooldown in PlayerPrefs under keys built from _key, which
 * subclasses set along with _maxCount and _coolTime. Init refills the count when the local date
 * changes. HandleOnRewarded spends one view and sets the cooldown's end time.
 * IsShowRewardedVideoAd needs a view left and no cooldown running.
 */
using UnityEngine;

// 보상형 동영상 정책: 하루 남은 횟수와 쿨타임(끝나는 시각, 초)을 PlayerPrefs에 보관
public class RewardVideoBase
{
    protected string _key = "RewardVideo";
    protected int _maxCount = 5;
    protected int _coolTime = 300;

    static long NowSeconds()
    {
        return System.DateTime.UtcNow.Ticks / System.TimeSpan.TicksPerSecond;
    }

    public virtual void Init()
    {
        // 날짜가 바뀌면 횟수를 채운다
        string today = System.DateTime.Now.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
        if (PlayerPrefs.GetString(_key + "_Day", string.Empty) != today)
        {
            PlayerPrefs.SetString(_key + "_Day", today);
            PlayerPrefs.SetInt(_key + "_LeftCount", _maxCount);
        }
    }

    public virtual int GetRewardVideoLeftCount()
    {
        return PlayerPrefs.GetInt(_key + "_LeftCount", _maxCount);
    }

    public virtual int GetRewardVideoLeftTime()
    {
        // For example, a stored end of 1300 at now 1240 leaves 60 seconds. An unset key reads "0",
        // so the difference is negative and is clamped to 0.
        long left = long.Parse(PlayerPrefs.GetString(_key + "_EndTime", "0")) - NowSeconds();
        return 0 < left ? (int)left : 0;
    }

    public virtual bool IsShowRewardedVideoAd()
    {
        return 0 < GetRewardVideoLeftCount() && 0 >= GetRewardVideoLeftTime();
    }

    public virtual void HandleOnRewarded()
    {
        PlayerPrefs.SetInt(_key + "_LeftCount", GetRewardVideoLeftCount() - 1);
        PlayerPrefs.SetString(_key + "_EndTime", (NowSeconds() + _coolTime).ToString());

        MessageManager.Instance.Send(MessageID.Ad_End_RewardVideo, this, null);
    }

    public virtual void HandleRewardedVideoAdOpened()
    {
        Debug.Log("RewardVideo opened: " + _key + " left " + GetRewardVideoLeftCount());
    }
}
