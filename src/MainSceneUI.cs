using UnityEngine;
using UnityEngine.UI;

// 메인 씬 UI: 메인 씬에 있을 때만 Instance 가 있음
public class MainSceneUI : MonoBehaviour {
    public static MainSceneUI Instance;

    public Text DiamondText;

    void Awake() {
        Instance = this;
        UpdateDiamond();
    }

    void OnDestroy() {
        // Only the current instance clears it, so a newer registered one stays.
        if (this == Instance) {
            Instance = null;
        }
    }

    public void UpdateDiamond() {
        DiamondText.text = UserManager.Instance.Diamond.ToString();
    }
}
