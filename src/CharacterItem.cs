/*
 * A ball item that waits until it is hit, then drops and is collected at the bottom wall. Start
 * shows only the first child and turns the trail off. Get marks the item collected, turns the
 * trail on and tweens it down. The bottom-wall collision then reports its ball count and removes
 * it, while DestroyBallItem reports and removes it directly.
 */
using UnityEngine;
using DG.Tweening;

public class CharacterItem : CharacterBase
{
    /// <summary>
    /// True from being hit until reaching the bottom wall; only while it is true can
    /// SetBallPosition move the item.
    /// </summary>
    protected bool _get = false;
    /// <summary>
    /// Number of balls this item is worth, sent with the get and destroy messages; it stays 1
    /// unless SetBallCount changes it.
    /// </summary>
    protected int _ballCount = 1;

    void Start()
    {
        // 참조용 오브젝트들 모두 비활성화...
        for (int i = 0; i < transform.childCount; i++)
            transform.GetChild(i).gameObject.SetActive(false);

        // 첫번째 오브젝트만 임시로 켬...
        if (0 < transform.childCount)
            transform.GetChild(0).gameObject.SetActive(true);

        _ballItem = true;
        GetComponent<TrailRenderer>().enabled = false;
    }

    public void SetBallCount(int count)
    {
        _ballCount = count;
    }

    public void Get()
    {
        // Stops repeated hits from replaying the sound or restarting the drop.
        if (_get)
            return;

        Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_PlusBall);

        _get = true;
        GetComponent<TrailRenderer>().enabled = true;
        // After this message the item drops to y -5 in battle mode or -3 otherwise, over one
        // second with an easing that slows near the end.
        MessageManager.Instance.Send(MessageID.Play_Ball_Item_Move, this, null);

        // 구슬 얻기 전까지 내려가는 시간.
		if(modeType == ModeType.Battle)
        	transform.DOMoveY(-5.0f, 1.0f).SetEase(Ease.OutQuad);
		else
        	transform.DOMoveY(-3.0f, 1.0f).SetEase(Ease.OutQuad);
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        // 구슬 획득하기 전이면...
        if (!_get)
            return;

        // 구슬 획득.
        if (col.gameObject.tag.Equals("Wall_Bottom"))
        {
            _get = false;
            transform.DOKill();
            // 구슬 먹었다고 이벤트 보냄.
            MessageManager.Instance.Send(MessageID.Play_Ball_Item_Get, this, _ballCount);
            // 구슬은 삭제 처리함.
            RemoveBall();
        }
    }

    protected override void SetBallPosition(Vector3 position)
    {
        // Inactive or uncollected items ignore position updates. When an item is moved, its drop
        // tween is killed so it does not keep pulling the item down.
        if (!gameObject.activeSelf)
            return;

        // 끝나고 움직여야 함.
        if (!_get)
            return;

        transform.position = position;
        transform.DOKill();
    }

    public void DestroyBallItem()
    {
        Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_PlusBall);

        // 구슬 데이터들 삭제 처리 이벤트 보냄.
        MessageManager.Instance.Send(MessageID.Play_Ball_ItemDestroy_Get, this, _ballCount);
        // Unlike the collision path, this removes the item whether or not it was collected.
        transform.DOKill();
        RemoveBall();
    }
}
