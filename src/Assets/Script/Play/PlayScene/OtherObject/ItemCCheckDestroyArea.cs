/*
 * Destroys every object tagged Brick that enters its trigger, then deactivates itself one frame
 * later. Bricks that enter in that same frame are all destroyed, and only one Disable coroutine is
 * started.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemCCheckDestroyArea : MonoBehaviour
{
    private bool _disable = false;

    private void OnEnable()
    {
        // 다시 사용될 때 초기화.
        _disable = false;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag.Equals("Brick"))
        {
            // Objects tagged Brick must carry a BrickBase component.
            col.GetComponent<BrickBase>().DestroyBrick(true);

            if (false == _disable)
            {
                StartCoroutine(Disable());
                _disable = true;
            }
        }
    }

    IEnumerator Disable()
    {
        // 오브젝트 풀에 반환.
        yield return null;
        gameObject.SetActive(false);
    }
}
