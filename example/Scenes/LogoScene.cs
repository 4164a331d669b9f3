using UnityEngine;

// LogoScene: the first commit has no script for it; a root with a popup canvas.
public static class LogoSceneBuilder
{
	public static void Build()
	{
		GameObject root = new GameObject("LogoScene");
		root.SetActive(false);
		GameObject canvas = new GameObject("Canvas");
		canvas.transform.SetParent(root.transform, false);
		canvas.transform.tag = "MainCanvas";
		root.SetActive(true);
	}
}
