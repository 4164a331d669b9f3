/*
 * Base for components that start one tween in Start. A subclass's CreateTween builds the tween,
 * the base makes it linear and sets its looping, and StopTween or destruction kills it.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 스테이지 오브젝트 트윈 기초 클래스 (추가되면 To 까지 Duration 동안 트윈, Loop 반복)
/// </summary>
public class TweenBase : MonoBehaviour
{
    public enum TweenLoop
    {
        Once,
        Restart,
        Yoyo,
    }

    public Vector3 To;
    public float Duration = 1.0f;
    public TweenLoop Loop = TweenLoop.Once;

    protected Tween _tween;

    void Start()
    {
        // CreateTween must return a tween; the base version returns null, so SetEase would fail
        // for a plain TweenBase.
        _tween = CreateTween().SetEase(Ease.Linear);

        if (TweenLoop.Yoyo == Loop)
        {
            _tween.SetLoops(-1, LoopType.Yoyo);
        }
        else if (TweenLoop.Restart == Loop)
        {
            _tween.SetLoops(-1);
        }
    }

    protected virtual Tween CreateTween()
    {
        return null;
    }

    public void StopTween()
    {
        if (null != _tween)
        {
            _tween.Kill(false);
            _tween = null;
        }
    }

    void OnDestroy()
    {
        StopTween();
    }
}
