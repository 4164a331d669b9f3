/*
 * Pooled collision sprite that, each time it is enabled, shows the sprite chosen by the last
 * effect-number message and fades from opaque white to transparent over Duration seconds.
 * EffectFactory despawns it after Duration plus 0.1 seconds.
 */
using DG.Tweening;
using UnityEngine;

public class BrickCollisionEffect : MonoBehaviour
{
    public const int MAX_COLLISION_EFFECT       = 10;

    public Sprite[] SpriteList;
    public float Duration = 0.3f;

    /// <summary>
    /// Set only by the message. A new value takes effect the next time the object is enabled, and
    /// it must be a valid index into SpriteList.
    /// </summary>
    private int _effectIndex;
    private SpriteRenderer _renderer;

    private void Awake()
    {
        MessageManager.Instance.Subscribe(MessageID.Play_Effect_Set_CollisonEffectNumber, MessagePlayEffectSetCollisonEffectNumber);

        _renderer = GetComponent<SpriteRenderer>();
    }

    private void OnEnable()
    {
        // Kills any fade left over from an earlier use of this pooled object before resetting the
        // color.
        _renderer.DOKill();
        _renderer.sprite = SpriteList[_effectIndex];
        _renderer.color = Color.white;
        _renderer.DOFade(0, Duration);
    }

    void MessagePlayEffectSetCollisonEffectNumber(object sender, object data)
    {
        _effectIndex = (int)data;
    }
}
