/*
 * Clones the HpText prefab under this object at a given world position. Instance holds the last
 * one awoken and is cleared only when that same one is destroyed.
 */
using UnityEngine;

/// <summary>
/// 벽돌 체력 텍스트 생성 (월드 캔버스)
/// </summary>
public class UIFactoryManager : MonoBehaviour
{
    public static UIFactoryManager Instance;

    public GameObject HpText;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public GameObject CreateHpText(Vector3 worldPosition)
    {
        GameObject hpText = Instantiate(HpText);
        hpText.transform.SetParent(transform, false);
        hpText.transform.position = worldPosition;

        return hpText;
    }
}
