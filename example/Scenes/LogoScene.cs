using UnityEngine;

// LogoScene: LogoController (sign-in and start-up, then the daily reward or MainScene) and a popup canvas.
public static class LogoSceneBuilder
{
	public static void Build()
	{
		GameObject root = new GameObject("LogoScene");
		root.SetActive(false);
		GameObject canvas = new GameObject("Canvas");
		canvas.transform.SetParent(root.transform, false);
		canvas.tag = "MainCanvas";
		root.AddComponent<LogoController>();
		root.SetActive(true);
	}
}
