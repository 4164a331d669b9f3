/*
 * Pops up a count-specific plus sprite that was spawned from EffectFactory's Etc pool, then
 * returns it to that pool. Play maps the counts 5, 10 through 90 in steps of ten, and 99, to
 * PlusImages indices 0 through 10, so the array must hold at least eleven sprites. A listed count
 * scales the image from 0 to 1 over 0.5 seconds and despawns it 1.5 seconds later. Any other
 * count, such as 15, despawns it at once with nothing shown. EffectFactory must be set by
 * PlayEffect before Play is called.
 */
using DG.Tweening;
using UnityEngine;

public class PlusImage : MonoBehaviour
{
    [HideInInspector]
    public EffectFactory EffectFactory;
    public Sprite[] PlusImages;

    private SpriteRenderer _spriteRenderer;

    private void Awake()
    {
        _spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void Play(int count)
    {
        // Kills tweens left from an earlier use of this pooled object, so an unfinished scale-up
        // cannot despawn it again later.
        DOTween.Kill(transform);
        transform.localScale = Vector3.zero;

        var correctCount = true;
        switch (count)
        {
            case   5:
                _spriteRenderer.sprite = PlusImages[0];
                break;
            case  10:
                _spriteRenderer.sprite = PlusImages[1];
                break;
            case  20:
                _spriteRenderer.sprite = PlusImages[2];
                break;
            case  30:
                _spriteRenderer.sprite = PlusImages[3];
                break;
            case  40:
                _spriteRenderer.sprite = PlusImages[4];
                break;
            case  50:
                _spriteRenderer.sprite = PlusImages[5];
                break;
            case  60:
                _spriteRenderer.sprite = PlusImages[6];
                break;
            case  70:
                _spriteRenderer.sprite = PlusImages[7];
                break;
            case  80:
                _spriteRenderer.sprite = PlusImages[8];
                break;
            case  90:
                _spriteRenderer.sprite = PlusImages[9];
                break;
            case  99:
                _spriteRenderer.sprite = PlusImages[10];
                break;
            default:
                correctCount = false;
                break;
        }

        if (correctCount)
        {
            // For example, count 20 shows PlusImages[2], which reaches full size at 0.5 seconds
            // and is despawned at about 2.0 seconds.
            transform.DOScale(1, 0.5f).SetEase(Ease.OutBack).OnComplete(() =>
            {
                EffectFactory.Despawn(EffectFactory.Effect.PlusImage, transform, 1.5f);
            });
        }
        else
        {
            EffectFactory.Despawn(EffectFactory.Effect.PlusImage, transform);
        }
    }
}
