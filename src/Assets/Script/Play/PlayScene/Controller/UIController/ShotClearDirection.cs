/*
 * Shows the 1-, 2- or 3-shot clear banner with a matching voice line and hides it after 2 s. Shots
 * is indexed by shot count minus one, so only one banner is active at a time, and another call
 * restarts the hide timer.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 1,2,3 발 클리어 연출
/// </summary>
public class ShotClearDirection : MonoBehaviour
{
    private const float SHOW_TIME = 2f;

    /// <summary>
    /// 0 : 원샷, 1 : 투샷, 2 : 쓰리샷
    /// </summary>
    public GameObject[] Shots;

    public void SetShotCount(int shotCount)
    {
        gameObject.SetActive(true);

        for (int i = 0; i < Shots.Length; i++)
        {
            // Example: shotCount 2 activates only Shots[1]; a count outside the array range leaves
            // every banner off.
            Shots[i].SetActive(i == shotCount - 1);
        }

        switch (shotCount)
        {
            case 1:
                Singleton<SoundManager>.Instance.PlayVoice(SoundManager.VOICE.VOICE_OneShotClear);
                break;
            case 2:
                Singleton<SoundManager>.Instance.PlayVoice(SoundManager.VOICE.VOICE_TwoShotClear);
                break;
            // Covers 3 and any other count that reaches this method.
            default:
                Singleton<SoundManager>.Instance.PlayVoice(SoundManager.VOICE.VOICE_TreeShotClear);
                break;
        }

        StopAllCoroutines();
        StartCoroutine(Hide());
    }

    IEnumerator Hide()
    {
        yield return new WaitForSeconds(SHOW_TIME);
        gameObject.SetActive(false);
    }
}
