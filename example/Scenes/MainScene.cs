using UnityEngine;
using UnityEngine.UI;
using static SceneBuilders;

// MainScene: popups and the tutorial go under /MainScene/Canvas (MainCanvas); `click /MainScene/NormalModeButton OnClickButton`,
// `show /MainScene/NormalModeButton/BestScore`, `show /MainScene/MainSceneUI/Diamond`; the mode buttons (ModeButton)
// /MainScene/ItemModeButton, /MainScene/BossModeButton, /MainScene/BattleModeButton and the shop /MainScene/ItemShopButton
// (OnClickButton); /MainScene/Buttons (MainButtons) opens what MainScene's daily reward and banner buttons (no script in the code) open,
// e.g. `click /MainScene/Buttons DailyReward stay`.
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
		Mode(root, "BossModeButton", ModeType.BossA, "BossStageScene", AnalyticsManager.SceneName.BossStage + ModeType.BossA);
		Mode(root, "BattleModeButton", ModeType.Battle, "BattleGameScene", AnalyticsManager.SceneName.GamePlay_Battle);
		GameObject shop = Child(root, "ItemShopButton");
		shop.AddComponent<Button>();
		shop.AddComponent<ItemShopButton>();
		Child(root, "Buttons").AddComponent<MainButtons>();
		root.SetActive(true);
	}

	static void Mode(GameObject root, string name, ModeType mode, string sceneName, string viewName)
	{
		GameObject go = Child(root, name);
		go.AddComponent<Button>();
		ModeButton button = go.AddComponent<ModeButton>();
		button.Mode = mode;
		button.SceneName = sceneName;
		button.ViewName = viewName;
	}
}

// The daily reward and URL banner buttons: DailyReward, which goes to MainScene when closed unless "stay"; the web view.
public class MainButtons : MonoBehaviour
{
	public void UrlBanner()
	{
		Singleton<PopupManager>.Instance.ShowWebView(delegate { Debug.Log("[host] web view closed"); });
	}

	public void DailyReward(string move)
	{
		Singleton<PopupManager>.Instance.ShowPopup(PopupManager.Popup.DailyReward).GetComponent<DailyRewardUI>().MoveMainScene = move != "stay";
	}
}
