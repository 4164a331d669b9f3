using DG.Tweening;

/// <summary>
/// 회전 트윈 (오일러 각 To 까지, 360도 이상 회전)
/// </summary>
public class TweenRotate : TweenBase
{
    protected override Tween CreateTween()
    {
        return transform.DORotate(To, Duration, RotateMode.FastBeyond360);
    }
}
