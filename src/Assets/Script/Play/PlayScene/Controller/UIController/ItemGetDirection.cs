/*
 * Shows an item pickup icon, then hides it after 1.5 s. A new pickup during the display restarts
 * the timer, because StopAllCoroutines cancels the pending hide.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 아이템 획득 연출
/// </summary>
public class ItemGetDirection : MonoBehaviour
{
    private const float SHOW_TIME = 1.5f;

    public Image Icon;

    public void Play(ItemID itemID, Sprite icon)
    {
        Icon.sprite = icon;
        gameObject.SetActive(true);

        StopAllCoroutines();
        StartCoroutine(Hide());
    }

    IEnumerator Hide()
    {
        yield return new WaitForSeconds(SHOW_TIME);
        gameObject.SetActive(false);
    }
}
