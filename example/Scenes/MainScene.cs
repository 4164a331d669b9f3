using UnityEngine;
using UnityEngine.UI;

// MainScene: popups and the tutorial go under /MainScene/Canvas (MainCanvas); `click /MainScene/NormalModeButton OnClickButton`,
// `show /MainScene/NormalModeButton/BestScore`, `show /MainScene/MainSceneUI/Diamond`.
public static class MainSceneBuilder
{
	public static void Build()
	{
		GameObject root = new GameObject("MainScene");
		root.SetActive(false);
		GameObject canvas = Child(root, "Canvas");
		canvas.tag = "MainCanvas";

		GameObject normal = Child(root, "NormalModeButton");
		normal.AddComponent<Button>();
		normal.AddComponent<NormalModeButton>().NormalModeBestScoreValue = Child(normal, "BestScore").AddComponent<Text>();

		GameObject ui = Child(root, "MainSceneUI");
		ui.AddComponent<MainSceneUI>().DiamondText = Child(ui, "Diamond").AddComponent<Text>();
		root.SetActive(true);
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go;
	}
}
