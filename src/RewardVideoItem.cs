// 아이템(일일 광고 보상) 동영상: 하루 10번, 1분 쿨타임
public class RewardVideoItem : RewardVideoBase
{
    public RewardVideoItem()
    {
        _key = "RewardVideoItem";
        _maxCount = 10;
        // The cooldown is in seconds: 60 here, against 300 for the diamond video.
        _coolTime = 60;
    }
}
