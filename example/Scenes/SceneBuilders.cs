using UnityEngine;

// The host builds each scene when SceneManager.LoadScene asks for it (Engine.SceneBuilder).
public static class SceneBuilders
{
	public static void Build(string sceneName)
	{
		switch (sceneName) {
		case "AgreeScene": AgreeSceneBuilder.Build(); break;
		case "LogoScene": LogoSceneBuilder.Build(); break;
		case "MainScene": MainSceneBuilder.Build(); break;
		case "OptionScene": OptionSceneBuilder.Build(); break;
		case "GameScene": GameSceneBuilder.Build(); break;	// Normal, Item and the boss modes
		case "BattleGameScene": BattleGameSceneBuilder.Build(); break;
		case "BossStageScene": BossStageSceneBuilder.Build(); break;
		case "MapTool": MapToolBuilder.Build(); break;
		default:
			System.Console.WriteLine("[host] no builder for scene " + sceneName + ": empty root");
			new GameObject(sceneName);
			break;
		}
	}

	// A new object under parent (the builders' common step).
	public static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform, false);
		return child;
	}
}
