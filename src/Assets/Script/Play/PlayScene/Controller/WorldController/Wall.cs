using DG.Tweening;
using UnityEngine;

/// <summary>
/// 벽 (깜빡임 연출)
/// </summary>
public class Wall : MonoBehaviour
{
    private const float BLINK_ALPHA = 0.2f;

    private SpriteRenderer _renderer;
    private Color _color;

    void Awake()
    {
        _renderer = GetComponent<SpriteRenderer>();
        _color = _renderer.color;
    }

    /// <summary>
    /// 깜빡임 (duration 동안 한번, loop 면 계속)
    /// </summary>
    public void PlayBlink(float duration, bool loop = false)
    {
        StopBlink();
        _renderer.DOFade(BLINK_ALPHA, duration * 0.5f).SetLoops(loop ? -1 : 2, LoopType.Yoyo);
    }

    public void StopBlink()
    {
        _renderer.DOKill();
        _renderer.color = _color;
    }
}
