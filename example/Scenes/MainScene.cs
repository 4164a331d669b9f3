using UnityEngine;
using UnityEngine.UI;
using static SceneBuilders;

// MainScene: popups and the tutorial go under /MainScene/Canvas (MainCanvas); `click /MainScene/NormalModeButton OnClickButton`,
// `show /MainScene/NormalModeButton/BestScore`, `show /MainScene/MainSceneUI/Diamond`; /MainScene/Shop (MainShop) opens the
// popups that MainScene's shop and daily reward buttons (no script in the code) open, e.g. `click /MainScene/Shop BuyBall Character_009`.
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
		Child(root, "Shop").AddComponent<MainShop>();
		root.SetActive(true);
	}
}

// The shop, daily reward and URL banner buttons: BuyPopup with the game's item or ball data (special items have no data in the code:
// a pack of the given id at 30 diamonds); DailyReward, which goes to MainScene when closed unless "stay"; the web view.
public class MainShop : MonoBehaviour
{
	BuyPopup Buy()
	{
		return Singleton<PopupManager>.Instance.ShowPopup(PopupManager.Popup.BuyPopup).GetComponent<BuyPopup>();
	}

	public void BuyItem(ItemID id)
	{
		ItemData data = ItemDataManager.Instance.GetData(id);
		Buy().BuyItem(data, ResourceManager.Instance.GetIcon(data.IconName));
	}

	public void BuyBall(CharacterID id)
	{
		CharacterData data = CharacterDataManager.Instance.GetData(id);
		Buy().BuyBall(data, ResourceManager.Instance.GetIcon(data.IconName));
	}

	public void BuySpecialItem(SpecialItemID id)
	{
		Buy().BuySpecialItem(new SpecialItemData { SpecialItemID = id, Name = id.ToString(), Content = string.Empty, Price = 30 }, null);
	}

	public void UrlBanner()
	{
		Singleton<PopupManager>.Instance.ShowWebView(delegate { Debug.Log("[host] web view closed"); });
	}

	public void DailyReward(string move)
	{
		Singleton<PopupManager>.Instance.ShowPopup(PopupManager.Popup.DailyReward).GetComponent<DailyRewardUI>().MoveMainScene = move != "stay";
	}
}
