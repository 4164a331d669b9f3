/*
 * Shows Prefabs/Tutorial under the MainCanvas-tagged object only while the TutorialShow flag is 0.
 * The flag is set before loading, so a missing prefab or canvas still marks the tutorial as shown
 * and returns false.
 */
using UnityEngine;

public class TutorialManager : Singleton<TutorialManager>
{
    private const string TutorialKey = "TutorialShow";

    // 처음 한 번: 튜토리얼을 MainCanvas 위에 띄우고 true (호출한 쪽은 씬을 넘기지 않음)
    public bool TutorialCheck()
    {
        if (0 != PlayerPrefs.GetInt(TutorialKey, 0))
        {
            return false;
        }
        PlayerPrefs.SetInt(TutorialKey, 1);

        GameObject prefab = Resources.Load<GameObject>("Prefabs/Tutorial");
        GameObject canvas = GameObject.FindGameObjectWithTag("MainCanvas");
        if (null == prefab || null == canvas)
        {
            return false;
        }

        GameObject tutorial = Instantiate(prefab);
        tutorial.transform.SetParent(canvas.transform, false);
        // As the last sibling, it draws above the canvas's other children.
        tutorial.transform.SetAsLastSibling();
        return true;
    }
}
