using DG.Tweening;

/// <summary>
/// 위치 트윈 (월드 좌표 To 까지)
/// </summary>
public class TweenMove : TweenBase
{
    protected override Tween CreateTween()
    {
        return transform.DOMove(To, Duration);
    }
}
