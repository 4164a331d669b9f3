using UnityEngine;
using UnityEngine.UI;
using static SceneBuilders;

// BossStageScene: the boss stage map. BossStageButtonController (on Map) lays the stage buttons into
// Map/Content, each named Stage<BossID>, so a script does
// `click /BossStageScene/Canvas/Map/Content/Stage1001 OnClickButton`,
// `click /BossStageScene/Canvas/BackButton OnClickButton` or `click /BossStageScene/Canvas/BossDBuyButton OnClick`;
// the boss tabs (BossStageTabButton) are /BossStageScene/Canvas/Tabs/BossA..BossE, e.g. `click /BossStageScene/Canvas/Tabs/BossC OnClickButton`.
public static class BossStageSceneBuilder
{
	public static void Build()
	{
		GameObject root = new GameObject("BossStageScene");
		root.SetActive(false);
		GameObject canvas = Child(root, "Canvas");
		canvas.tag = "MainCanvas";

		GameObject map = Child(canvas, "Map");
		ScrollRect scrollRect = map.AddComponent<ScrollRect>();
		GameObject content = Child(map, "Content");
		content.AddComponent<RectTransform>().sizeDelta = new Vector2(720, 1280);

		GameObject back = Child(canvas, "BackButton");
		back.AddComponent<Button>();
		back.AddComponent<BossStageBackButton>();
		GameObject buy = Child(canvas, "BossDBuyButton");
		buy.AddComponent<Button>();
		buy.AddComponent<BossStageBossDBuyButton>();
		GameObject tabs = Child(canvas, "Tabs");
		foreach (ModeType mode in new[] { ModeType.BossA, ModeType.BossB, ModeType.BossC, ModeType.BossD, ModeType.BossE })
		{
			GameObject tab = Child(tabs, mode.ToString());
			tab.AddComponent<Button>();
			tab.AddComponent<BossStageTabButton>().Mode = mode;
		}

		BossStageButtonController controller = map.AddComponent<BossStageButtonController>();
		controller.StageButton = Resources.Load<GameObject>("Prefabs/BossStage/StageButton");
		controller.MegaStageButton = Resources.Load<GameObject>("Prefabs/BossStage/MegaStageButton");
		controller.StageLine = Resources.Load<GameObject>("Prefabs/BossStage/StageLine");
		controller.Content = content.transform;
		controller.BossD50StageBuyButton = buy;
		controller.scrollRect = scrollRect;
		root.SetActive(true);
	}
}
