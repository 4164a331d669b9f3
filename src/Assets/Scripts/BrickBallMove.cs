/*
 * A ball brick whose Ball child slides on local x between its start and EndPos in an endless
 * linear DOTween yoyo loop, started once in Start. A Ball hit plays a sound, sets IsSideRemove,
 * sends the remove message and hides the sprite and collider 0.1 seconds later without despawning.
 * ForceRemoveOnlyBrick does the same one frame later with no delay. OnEnableImpl restores the
 * sprite, the collider and the flag for reuse.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using System;

public class BrickBallMove : BrickBall
{
    public float EndPos;

    public float Duration = 1f;

    public bool IsSideRemove = false;

    private void Start()
    {
        Ball.transform.DOLocalMoveX(EndPos, Duration).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
    }

    protected override void OnEnableImpl()
    {
        GetComponent<SpriteRenderer>().enabled = true;
        GetComponent<BoxCollider2D>().enabled = true;
        IsSideRemove = false;
    }

    /// <summary>
    /// Called through GetBall once the item is collected. It sets the flag and despawns after 0.02
    /// seconds without the base version's already-removed check.
    /// </summary>
    public override void RemoveBrick()
    {
        _isRemove = true;
        MessageManager.Instance.Send(MessageID.Play_Brick_Remove, this, MessageID.Play_Brick_Remove);
        BrickManager.Despawn(this, 0.02f);
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if(IsRemove)
            return;

        if (col.gameObject.tag.Equals("Ball"))
        {
            Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_Coll_Brick);
            IsSideRemove = true;
            MessageManager.Instance.Send(MessageID.Play_Brick_Remove, this, MessageID.Play_Brick_Remove);

            StartCoroutine(RemoveCollision());
        }
    }

    IEnumerator RemoveCollision()
    {
        yield return new WaitForSeconds(0.1f);

        GetComponent<SpriteRenderer>().enabled = false;
        GetComponent<BoxCollider2D>().enabled = false;
    }

    public void ForceRemoveOnlyBrick()
    {
        StartCoroutine(ForceRemoveOnlyBrickCoroutine());
    }

    IEnumerator ForceRemoveOnlyBrickCoroutine()
    {
        yield return null;

        Debug.Log("ForceRemoveOnlyBrickCoroutine");
        IsSideRemove = true;
        MessageManager.Instance.Send(MessageID.Play_Brick_Remove, this, MessageID.Play_Brick_Remove);

        GetComponent<SpriteRenderer>().enabled = false;
        GetComponent<BoxCollider2D>().enabled = false;
    }
}
