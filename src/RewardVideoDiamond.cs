// 보석 보상 동영상: 하루 5번, 5분 쿨타임
public class RewardVideoDiamond : RewardVideoBase
{
    public RewardVideoDiamond()
    {
        // Its own key keeps this count and cooldown apart from other videos.
        _key = "RewardVideoDiamond";
        _maxCount = 5;
        _coolTime = 300;
    }
}
