/*
 * Builds the main menu: a tagged Canvas for popups, plus one child per button, each holding a
 * Button and its handler. The best-score and diamond Text objects are wired into their handlers,
 * and the three ModeButtons each carry a mode, a scene name and a view name.
 */
using UnityEngine;
using UnityEngine.UI;
using static SceneBuilders;

// MainScene: popups and the tutorial go under /MainScene/Canvas (MainCanvas); `click /MainScene/NormalModeButton OnClickButton`,
// `show /MainScene/NormalModeButton/BestScore`, `show /MainScene/MainSceneUI/Diamond`; the mode buttons (ModeButton)
// /MainScene/ItemModeButton, /MainScene/BossModeButton, /MainScene/BattleModeButton and the shop /MainScene/ItemShopButton
// (OnClickButton); the option, daily reward and banner buttons /MainScene/OptionButton, /MainScene/DailyRewardButton,
// /MainScene/UrlBannerButton (OnClickButton).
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
		Mode(root, "ItemModeButton", ModeType.Item, "GameScene", AnalyticsManager.SceneName.GamePlay_Item);
		// The boss button names BossStageScene rather than GameScene and starts at BossA; its view
		// name is BossStage with the enum name BossA appended.
		Mode(root, "BossModeButton", ModeType.BossA, "BossStageScene", AnalyticsManager.SceneName.BossStage + ModeType.BossA);
		// BattleGameScene is made by the shared game builder with its battle flag set.
		Mode(root, "BattleModeButton", ModeType.Battle, "BattleGameScene", AnalyticsManager.SceneName.GamePlay_Battle);
		AddButton<ItemShopButton>(root, "ItemShopButton");
		AddButton<OptionButton>(root, "OptionButton");
		AddButton<DailyRewardButton>(root, "DailyRewardButton");
		AddButton<UrlBannerButton>(root, "UrlBannerButton");
		root.SetActive(true);
	}

	/// <summary>
	/// Adds the Button before the handler and returns the handler, so callers such as Mode can set
	/// its fields.
	/// </summary>
	static T AddButton<T>(GameObject root, string name) where T : MonoBehaviour
	{
		GameObject go = Child(root, name);
		go.AddComponent<Button>();
		return go.AddComponent<T>();
	}

	static void Mode(GameObject root, string name, ModeType mode, string sceneName, string viewName)
	{
		ModeButton button = AddButton<ModeButton>(root, name);
		button.Mode = mode;
		button.SceneName = sceneName;
		button.ViewName = viewName;
	}
}
