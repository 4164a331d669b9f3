/*
 * A collectible ball item. The first hit from an object tagged Ball collects it and plays the
 * plus-ball effect and voice. Once collected, touching the bottom wall reports its ball count and
 * removes it. Removal unsubscribes from position updates, stops any TweenBase movement and
 * deactivates the object one frame later.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class CharacterBossItem : CharacterItem {

    public int Number;

    void OnCollisionEnter2D(Collision2D col)
    {
        // 삭제 중이면...
        if (IsRemove)
            return;

        // 구슬 획득하기 전이면...
        if (!_get)
        {
            // 공일 경우...
            if (col.gameObject.tag.Equals("Ball"))
            {
                Get();
                Vector3 itemPosition = transform.position;
                // The effect data is an object array holding the world position and the ball
                // count.
                object data = new object[] { itemPosition, _ballCount };
                MessageManager.Instance.Send(MessageID.Play_Effect_PlusBall, this, data);
                Singleton<SoundManager>.Instance.PlayVoice(SoundManager.VOICE.VOICE_BallPlus);
            }
        }
        // 구슬 획득.
        else
        {
            if (col.gameObject.tag.Equals("Wall_Bottom"))
            {
                // Clearing _get first means a second bottom-wall contact cannot report the count
                // again.
                _get = false;
                transform.DOKill();
                // 구슬 먹었다고 이벤트 보냄.
                MessageManager.Instance.Send(MessageID.Play_Ball_Item_Get, this, _ballCount);
                // 구슬은 삭제 처리함.
                RemoveBall();
            }
        }
    }

    public override void RemoveBall()
    {
        IsRemove = true;
        MessageManager.Instance.Unsubscribe(MessageID.Play_Ball_Set_Position, MessagePlayBallSetPosition);

        TweenBase tweenBase = GetComponent<TweenBase>();
        if (null != tweenBase)
        {
            tweenBase.StopTween();    // 에너미 base 스크립트에서 트윈으로 캐릭터 기본 이동 시킨 것 멈추게 함.
        }

        StartCoroutine(Remove());
    }

    IEnumerator Remove()
    {
        // Waits one frame so the object stays active for the rest of the current frame before it
        // is disabled.
        yield return null;
        gameObject.SetActive(false);
    }
}
