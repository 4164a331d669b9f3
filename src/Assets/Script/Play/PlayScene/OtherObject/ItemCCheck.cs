/*
 * Spins an item object and its separate destroy area for as long as it is active. Play rotates it
 * one full turn per second, plays a sound at the end of every turn, and loops forever. Stop kills
 * the spin, resets the rotation and deactivates both objects.
 */
using DG.Tweening;
using UnityEngine;

public class ItemCCheck : MonoBehaviour
{
    public GameObject DestroyArea;

    /// <summary>
    /// 아이템C 플레이.
    /// </summary>
    public void Play()
    {
        // Repeated Play calls while it is active do not stack a second spin tween.
        if (gameObject.activeSelf)
            return;

        gameObject.SetActive(true);
        DestroyArea.SetActive(true);

        transform.DORotate(new Vector3(0, 0, 360), 1f, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1).OnStepComplete(() =>
        {
            // 1개의 사운드를 계속 플레이하므로. 
            Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_Item_ItemB, false);
        });
    }

    /// <summary>
    /// 초기화.
    /// </summary>
    public void Stop()
    {
        if (!gameObject.activeSelf)
            return;

        transform.DOKill(false);
        // Resets the rotation so the next Play starts its turn from zero.
        transform.rotation = Quaternion.identity;

        DestroyArea.SetActive(false);
        gameObject.SetActive(false);
    }
}
