/*
 * Sends a marker upward from its starting position, and on its first brick hit reports an effect
 * position and removes itself. Play restarts it from the position recorded in Awake and tweens it
 * linearly to y 2.46 over one second. If no brick is hit, it stays active at the end point, and
 * Play ignores calls while it is active.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemBCheck : MonoBehaviour
{
    const float ARRIVAL_POS_Y = 2.46f;

    private Vector3 _basePos;
    private bool _collision;

    private void Awake()
    {
        _basePos = transform.position;
    }

    public void Play()
    {
        if (gameObject.activeSelf)
            return;

        // The sprite is enabled again because the previous brick hit turned it off.
        GetComponent<SpriteRenderer>().enabled = true;
        gameObject.SetActive(true);
        _collision = false;
        transform.position = _basePos;

        transform.DOMoveY(ARRIVAL_POS_Y, 1f, false).SetEase(Ease.Linear);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Blocks repeat triggers from other bricks during the frame before the object is disabled.
        if (_collision)
            return;

        // 벽돌과 충돌하면 멈추고 비활성화
        if (col.tag.Equals("Brick"))
        {
            var pos = col.transform.position;
            // The effect is sent at the brick's height but at x 0.
            pos.x = 0;

            // 연출 플레이
            MessageManager.Instance.Send(MessageID.Play_Effect_BoxCol, this, pos);
            _collision = true;
            StartCoroutine(Disable());
            // The sprite is hidden at once, while the object itself is disabled one frame later in
            // Disable.
            GetComponent<SpriteRenderer>().enabled = false;
        }
    }

    IEnumerator Disable()
    {
        // 오브젝트 풀에 반환.
        yield return null;
        // Kills the upward tween before deactivating, so a later Play starts a clean move from the
        // base position.
        transform.DOKill();
        gameObject.SetActive(false);
    }
}
