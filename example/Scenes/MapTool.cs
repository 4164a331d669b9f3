using UnityEngine;
using UnityEngine.UI;

// MapTool: the stage editor's object palette (the editor's board is not in the code). Palette buttons are named
// after their object, so a script does `click /MapTool/Canvas/Palette/Content/Brick_Red OnClickButton`,
// `click /MapTool/Canvas/Palette InitBlockItems TwoByTwo` or `key Space`; the put manager is /MapTool/ObjectPutManager.
public static class MapToolBuilder
{
	public static void Build()
	{
		GameObject root = new GameObject("MapTool");
		root.SetActive(false);
		GameObject putManager = new GameObject("ObjectPutManager");
		putManager.transform.SetParent(root.transform, false);
		putManager.AddComponent<MTool_ObjectPutManager>();

		GameObject canvas = new GameObject("Canvas");
		canvas.transform.SetParent(root.transform, false);
		canvas.tag = "MainCanvas";
		GameObject palette = new GameObject("Palette");
		palette.transform.SetParent(canvas.transform, false);
		palette.AddComponent<ScrollRect>();
		GameObject content = new GameObject("Content");
		content.transform.SetParent(palette.transform, false);
		RectTransform contentRect = content.AddComponent<RectTransform>();
		GameObject disable = new GameObject("Disable");
		disable.transform.SetParent(palette.transform, false);
		disable.AddComponent<Image>();

		MTool_ObjectButtonController controller = palette.AddComponent<MTool_ObjectButtonController>();
		controller.Button = Resources.Load<GameObject>("Prefabs/MapTool/Button");
		controller.Button3x3 = Resources.Load<GameObject>("Prefabs/MapTool/Button3x3");
		controller.Button5x5 = Resources.Load<GameObject>("Prefabs/MapTool/Button5x5");
		controller.Button7x7 = Resources.Load<GameObject>("Prefabs/MapTool/Button7x7");
		controller.Content = content.transform;
		controller.Disable = disable;
		controller.scrollContent = contentRect;
		root.SetActive(true);
	}
}
