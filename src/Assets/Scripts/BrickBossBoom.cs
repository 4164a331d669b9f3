/*
 * A boss gauge brick that explodes when a Ball-tagged object hits it. AwakeImpl hides the trigger
 * collider Boom, centres it on the brick's own box and scales it. On the first call, RemoveBrick
 * sends boom and remove messages, then hides every child sprite, enables Boom one frame later and
 * deactivates the object after 0.2 seconds. OnTriggerEnter2D removes any entering Brick-tagged
 * brick not yet removed and sends a collision effect at its position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BrickBossBoom : BrickBossGage
{
    public int BoomRange;
    public BoxCollider2D Boom;

    protected override void AwakeImpl()
    {
        base.AwakeImpl();

        Boom.gameObject.SetActive(false);
        Boom.offset = GetComponent<BoxCollider2D>().offset;
        // For example, a 1 x 1 box with BoomRange 3 gives a blast area of 2.55 x 2.55.
        Boom.size = GetComponent<BoxCollider2D>().size * 0.85f * BoomRange;
    }

    public override void RemoveBrick()
    {
        // The sound and the HP text removal come before the removal check, so they run on every
        // call.
        Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_Booming);

        if (null != hpText)
        {
            Destroy(hpText.gameObject);
        }

        if (_isRemove)
        {
            return;
        }

        _isRemove = true;
        MessageManager.Instance.Send(MessageID.Play_Effect_Boom, this, transform.position);
        MessageManager.Instance.Send(MessageID.Play_Brick_Remove, this, MessageID.Play_Brick_Remove);

        StartCoroutine(Remove());
    }

    IEnumerator Remove()
    {
        SpriteRenderer[] spriteRenderers = GetComponentsInChildren<SpriteRenderer>(true);
        for (int i = 0; i < spriteRenderers.Length; i++)
        {
            spriteRenderers[i].enabled = false;
        }

        yield return null;

        Boom.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.2f);

        gameObject.SetActive(false);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Brick"))
        {
            BrickBase brick = collision.GetComponent<BrickBase>();
            if (null != brick && false == brick.IsRemove)
            {
                brick.RemoveBrick();
                MessageManager.Instance.Send(MessageID.Play_Effect_Collison_Brick, this, brick.transform.position);
            }
        }
        else
        {
            return;
        }
    }

    protected override void OnCollisionEnter2DImpl(Collision2D col)
    {
        if (col.gameObject.tag.Equals("Ball"))
        {
            RemoveBrick();
        }
    }
}
