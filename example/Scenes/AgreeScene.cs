using UnityEngine;
using UnityEngine.UI;

// AgreeScene: the permission tips (11 Texts) and AgreeController on the root, so a script does
// `click /AgreeScene OnClick_Yes` or `click /AgreeScene OnClick_No`.
public static class AgreeSceneBuilder
{
	public static void Build()
	{
		GameObject root = new GameObject("AgreeScene");
		root.SetActive(false);
		GameObject canvas = new GameObject("Canvas");
		canvas.transform.SetParent(root.transform, false);
		canvas.tag = "MainCanvas";
		Text[] tips = new Text[11];
		for (int i = 0; i < tips.Length; i++) {
			GameObject tip = new GameObject("Tip" + i);
			tip.transform.SetParent(canvas.transform, false);
			tips[i] = tip.AddComponent<Text>();
		}
		root.AddComponent<AgreeController>().TipText = tips;
		bool agreed = PlayerPrefs.GetInt("AgreeShow", 0) != 0;	// then Awake goes straight on to LogoScene
		root.SetActive(true);
		if (!agreed) {
			// The host is the screen: show the tips Awake filled in.
			foreach (Text tip in tips)
				System.Console.WriteLine("[AgreeScene] " + tip.text);
		}
	}
}
