/*
 * Builds the whole play scene in code. A canvas scaled to world units holds the mode panels,
 * result popups and item bar, and a Controllers object holds the walls, play, bricks, boss
 * objects, items, effects, and input with aiming. Each component takes its references straight
 * from the objects made beside it, and the root stays inactive until the last field is set. The
 * battle flag changes the layout: it lowers the launch line, moves the bottom and top walls
 * outward, widens the input area, drops InputOutCheck, and adds BattleObjectController with a
 * second, flipped aim at the top.
 */
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;
using static SceneBuilders;

// GameScene (Normal, Item and boss modes; TempDataManager Key.Mode decides what the scripts show and use) and,
// through BuildScene(.., true), BattleGameScene. Board: 7 slots of 0.75 from x -2.625 to 2.625, top wall at y 3,
// bottom wall (Wall_Bottom) at y -3, launch line y -2.88; screen (sx,sy) = world ((sx-360)/128, (sy-640)/128).
// Paths a script uses: /<root>/Canvas/UI/ItemBar/Slot0..3 OnClickButton, /<root>/Canvas/UI/BallResetButton OnClickButton,
// /<root>/Canvas/UI/ItemBar/AutoShotButton OnClickButton, /<root>/Canvas/GameOver OnClickContinue,
// /<root>/Canvas/UI/Score, BallCount (Text), /<root>/Controllers/PlayController OnClickPause.
// Battle, once the match is over: /BattleGameScene/Canvas/BattleGameOverPopup OnClickRematch, OnClickHome.
public static class GameSceneBuilder
{
	/// <summary>
	/// Resources prefix for every prefab this builder loads; for example, Spawn(ctrl, "ItemBCheck")
	/// loads "Prefabs/Play/ItemBCheck".
	/// </summary>
	const string P = "Prefabs/Play/";
	/// <summary>
	/// Launch height outside battle; the character, both ball check points and the aim are all
	/// placed from it.
	/// </summary>
	const float LaunchY = -2.88f;

	public static void Build()
	{
		BuildScene("GameScene", false);
	}

	/// <summary>
	/// Every prefab named below must exist in Resources, because Resources.Load returns null for a
	/// missing path. A missing wall or check prefab fails in Instantiate, and a missing brick or
	/// effect-pool prefab throws when .transform is read. The loose effect prefabs and HpText just
	/// receive null.
	/// </summary>
	public static void BuildScene(string sceneName, bool battle)
	{
		float launchY = battle ? -2.9f : LaunchY;	// 배틀 : 발사대는 패들 (y -3.2 / 4.18) 안쪽
		GameObject root = new GameObject(sceneName);
		root.SetActive(false);
		GameObject ctrl = Child(root, "Controllers");

		// 캔버스 (1/128: 픽셀 단위 = 월드 단위)
		GameObject canvas = UI(root, "Canvas", 720, 1280);
		canvas.tag = "MainCanvas";
		// At 1/128, the 720 by 1280 canvas spans 5.625 by 10 world units, the same size as the
		// battle input box; canvas pixel 360 lands on world x 0.
		canvas.transform.localScale = Vector3.one / 128f;
		PlayUIController playUI = canvas.AddComponent<PlayUIController>();
		GameObject ui = UI(canvas, "UI", 720, 1280);
		playUI.Canvas = ui;
		playUI.NormalMode = Inactive(UI(ui, "NormalMode", 720, 100));
		playUI.ItemMode = Inactive(UI(ui, "ItemMode", 720, 100));
		playUI.BossMode = Inactive(UI(ui, "BossMode", 720, 100));
		playUI.BattleMode = Inactive(UI(ui, "BattleMode", 720, 1280));
		playUI.UIShadow = Inactive(UI(canvas, "UIShadow", 720, 1280));
		playUI.BestScoreDirection = UI(canvas, "BestScoreDirection", 400, 100);
		playUI.ShotClearDirection = UI(canvas, "ShotClearDirection", 400, 100).AddComponent<ShotClearDirection>();
		playUI.ShotClearDirection.Shots = new[] { UI(playUI.ShotClearDirection.gameObject, "OneShot", 400, 100), UI(playUI.ShotClearDirection.gameObject, "TwoShot", 400, 100), UI(playUI.ShotClearDirection.gameObject, "ThreeShot", 400, 100) };
		playUI.ItemGetDirection = Inactive(UI(canvas, "ItemGetDirection", 200, 200)).AddComponent<ItemGetDirection>();
		// The Image goes on the ItemGetDirection object itself, not on a child.
		playUI.ItemGetDirection.Icon = playUI.ItemGetDirection.gameObject.AddComponent<Image>();

		// The result popups hang from the canvas beside UI, not inside it, and all of them start
		// hidden.
		UIGameOver gameOver = Inactive(UI(canvas, "GameOver", 720, 1280)).AddComponent<UIGameOver>();
		gameOver.Score = Label(gameOver.gameObject, "Score");
		gameOver.BestScore = Label(gameOver.gameObject, "BestScore");
		gameOver.Turn = Label(gameOver.gameObject, "Turn");
		playUI.GameOver = gameOver;
		UIGameOverBoss gameOverBoss = Inactive(UI(canvas, "GameOverBoss", 720, 1280)).AddComponent<UIGameOverBoss>();
		gameOverBoss.BossName = Label(gameOverBoss.gameObject, "BossName");
		gameOverBoss.Score = Label(gameOverBoss.gameObject, "Score");
		gameOverBoss.BestScore = Label(gameOverBoss.gameObject, "BestScore");
		gameOverBoss.ContinueTurn = Label(gameOverBoss.gameObject, "ContinueTurn");
		playUI.GameOverBoss = gameOverBoss;
		UIGameClearBoss clear = Inactive(UI(canvas, "GameClearBoss", 720, 1280)).AddComponent<UIGameClearBoss>();
		clear.BossName = Label(clear.gameObject, "BossName");
		clear.ClearTime = Label(clear.gameObject, "ClearTime");
		clear.Score = Label(clear.gameObject, "Score");
		// These clear-screen stars stay bare objects, unlike the BossMode stars below, each of
		// which gets an Image.
		clear.Stars = new[] { UI(clear.gameObject, "Star1", 50, 50), UI(clear.gameObject, "Star2", 50, 50), UI(clear.gameObject, "Star3", 50, 50) };
		clear.Reward = UI(clear.gameObject, "Reward", 200, 200);
		clear.RewardName = Label(clear.Reward, "RewardName");
		// The reward icon Image sits on the Reward object itself, with RewardName as its child
		// label.
		clear.RewardIcon = clear.Reward.AddComponent<Image>();
		clear.NextButton = UI(clear.gameObject, "NextButton", 200, 100);
		clear.NextButton.AddComponent<Button>();
		playUI.GameClearBoss = clear;

		// 모드별 UI
		BossInfo bossInfo = playUI.BossMode.AddComponent<BossInfo>();
		bossInfo.BossName = Label(playUI.BossMode, "BossName");
		bossInfo.Time = Label(playUI.BossMode, "Time");
		bossInfo.Score = Label(playUI.BossMode, "Score");
		bossInfo.Stars = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			bossInfo.Stars[i] = UI(playUI.BossMode, "Star" + (i + 1), 50, 50);
			bossInfo.Stars[i].AddComponent<Image>();
		}

		GameObject reset = UI(ui, "BallResetButton", 100, 100);
		reset.AddComponent<Button>();
		reset.AddComponent<BallResetButton>();

		// 아이템 바 (ItemController 가 노멀 모드에서 숨김)
		GameObject itemBar = UI(ui, "ItemBar", 720, 120);
		// Four slots named Slot0 to Slot3, each with a Button, an Icon child and a Count label;
		// the same array goes to ItemController, so array index and slot name agree.
		ItemSlot[] slots = new ItemSlot[4];
		for (int i = 0; i < slots.Length; i++)
		{
			GameObject s = UI(itemBar, "Slot" + i, 100, 100);
			slots[i] = s.AddComponent<ItemSlot>();
			slots[i].Button = s.AddComponent<Button>();
			slots[i].Icon = UI(s, "Icon", 80, 80).AddComponent<Image>();
			slots[i].Count = Label(s, "Count");
		}
		GameObject auto = UI(itemBar, "AutoShotButton", 100, 100);
		AutoShotButton autoShot = auto.AddComponent<AutoShotButton>();
		autoShot.ItemButton = auto.AddComponent<Button>();
		autoShot.ItemIcon = UI(auto, "Icon", 80, 80).AddComponent<Image>();
		autoShot.ItemCount = UI(auto, "ItemCount", 50, 50);
		autoShot.ItemCountValue = Label(autoShot.ItemCount, "Value");
		autoShot.ItemPrice = UI(auto, "ItemPrice", 50, 50);
		autoShot.ItemPriceValue = Label(autoShot.ItemPrice, "Value");
		GameObject add = UI(itemBar, "AddBallButton", 100, 100);
		add.AddComponent<Button>();
		AddBallButton addBall = add.AddComponent<AddBallButton>();
		addBall.addBallImgList = new List<Image> { UI(add, "Icon", 80, 80).AddComponent<Image>() };
		addBall.addBallTextList = new List<Text> { Label(add, "CoolTime") };
		addBall.addBallInfoText = Label(add, "Info");
		addBall.addBallCircleText = Label(add, "Circle");

		// 벽, 바닥, 위험선
		WallController walls = Child(ctrl, "WallController").AddComponent<WallController>();
		// Spawn keeps each prefab's world position, so the wall layout comes from the prefabs
		// except where battle moves it.
		walls.NormalWall = Spawn(walls.gameObject, "NormalWall");
		walls.SpecialWall = Spawn(walls.gameObject, "SpecialWall");
		GameObject bottom = Spawn(walls.gameObject, "BottomWall");
		if (battle)
		{
			// 배틀 : 위, 아래가 각 플레이어 쪽 (2P 패들 y -3.2, 1P 패들 y 4.18 보다 바깥)
			bottom.transform.position = new Vector3(0, -3.85f, 0);
			foreach (GameObject w in new[] { walls.NormalWall, walls.SpecialWall })
			{
				// Relies on each wall prefab's first child being the piece that becomes the top
				// wall; it is retagged Wall_Top and moved to 4.85. GetChild(0) throws on a prefab
				// with no children.
				w.transform.GetChild(0).tag = "Wall_Top";
				w.transform.GetChild(0).position = new Vector3(0, 4.85f, 0);
			}
		}

		// 게임 진행
		PlayController play = Child(ctrl, "PlayController").AddComponent<PlayController>();
		play.ScoreText = Label(ui, "Score");	// 노멀, 아이템 모드가 같이 씀
		play.BestScoreText = Label(ui, "BestScore");
		play.BallCountText = Label(ui, "BallCount");
		// Both zones are 5 wide and 0.1 tall; the warning line at -2.25 sits 0.5 above the bottom
		// line at -2.75, and both lie above the launch line.
		play.WarningLine = Zone(ctrl, "WarningLine", -2.25f);
		play.BottomLine = Zone(ctrl, "BottomLine", -2.75f);

		// 노멀/아이템 벽돌
		GameObject factory = Child(ctrl, "BrickFactory");
		SpawnPool brickPool = factory.AddComponent<SpawnPool>();
		// All nine brick prefabs share one SpawnPool, each loaded from Prefabs/Play/Bricks/<name>
		// and wrapped in its own PrefabPool.
		foreach (string n in new[] { "Brick01G", "Brick02G", "Brick03G", "Brick01B", "Brick02B", "Brick03B", "Brick01BM", "Brick02BM", "Brick03BM" })
		{
			brickPool._perPrefabPoolOptions.Add(new PrefabPool(Resources.Load<GameObject>(P + "Bricks/" + n).transform));
		}
		BrickController bricks = Child(ctrl, "BrickController").AddComponent<BrickController>();
		// BrickFactory goes on the same object that holds the brick SpawnPool.
		bricks.BrickManager = factory.AddComponent<BrickFactory>();
		bricks.BrickBoard = Child(ctrl, "BrickBoard").transform;
		// x -2.25 is the centre of the leftmost of seven 0.75 slots spanning -2.625 to 2.625
		// (-2.625 + 0.375).
		bricks.BrickBoard.position = new Vector3(-2.25f, 3.25f, 0);
		play.BrickController = bricks;

		// 보스 / 배틀 맵
		BossBrickController boss = Child(ctrl, "BossBrickController").AddComponent<BossBrickController>();
		play.BossBrickController = boss;
		BossObjectController bossObject = Child(ctrl, "BossObjectController").AddComponent<BossObjectController>();
		bossObject.ScreenBoundary = Child(ctrl, "ScreenBoundary").transform;
		bossObject.ScreenBoundary.position = new Vector3(0, -1.9f, 0);

		play.CharacterFactory = Child(ctrl, "CharacterFactory").AddComponent<CharacterFactory>();

		// 아이템
		ItemController items = itemBar.AddComponent<ItemController>();
		items.ItemSlotList = slots;
		// Each check prefab must carry its component, because GetComponent returns null otherwise
		// and the ItemController field stays null.
		items.ItemBCheck = Spawn(ctrl, "ItemBCheck").GetComponent<ItemBCheck>();
		items.ItemCCheck = Spawn(ctrl, "ItemCCheck").GetComponent<ItemCCheck>();
		items.ItemDCheck = Spawn(ctrl, "ItemDCheck").GetComponent<ItemDCheck>();
		items.bossBrickController = boss;

		// 연출
		EffectController effects = Child(ctrl, "EffectController").AddComponent<EffectController>();
		GameObject effectFactory = Child(ctrl, "EffectFactory");
		// In each array, the first string names the pool and the rest are prefabs under
		// Prefabs/Play/Effects. For example, { "EffectEtc", "ItemParticle", "PlusImage" } gives
		// pool EffectEtc with two prefabs, while a one-string array would give an empty pool.
		foreach (string[] pool in new[] { new[] { "EffectCollison_Star", "StartParticle" }, new[] { "EffectCollison_Circle", "CircleParticle" },
			new[] { "EffectCollison_Brick", "BrickBreakerParticle" }, new[] { "EffectEtc", "ItemParticle", "PlusImage" }, new[] { "WallItemParticle", "WallItemParticle" } })
		{
			SpawnPool sp = effectFactory.AddComponent<SpawnPool>();
			sp.poolName = pool[0];
			for (int i = 1; i < pool.Length; i++)
			{
				sp._perPrefabPoolOptions.Add(new PrefabPool(Resources.Load<GameObject>(P + "Effects/" + pool[i]).transform));
			}
		}
		effects.EffectFactory = effectFactory.AddComponent<EffectFactory>();
		effects.GameOver = Inactive(Child(effects.gameObject, "GameOver"));
		effects.BottomWallEffect = Child(effects.gameObject, "BottomWallEffect");
		effects.BottomWallWaningEffect = Inactive(Child(effects.gameObject, "BottomWallWaningEffect"));
		effects.BackgroundEffect = Child(effects.gameObject, "BackgroundEffect");
		effects.BackgroundWarningEffect = Inactive(Child(effects.gameObject, "BackgroundWarningEffect"));
		effects.BackgroundBossEffect = Inactive(Child(effects.gameObject, "BackgroundBossEffect"));
		effects.BoxCol = Inactive(Child(effects.gameObject, "BoxCol"));
		// MainModule is a struct, but its setters write through to the particle system, so setting
		// duration on this local copy takes effect.
		ParticleSystem.MainModule boxColMain = effects.BoxCol.AddComponent<ParticleSystem>().main;
		boxColMain.duration = 0.5f;
		effects.horizontalBoomEffect = Resources.Load<GameObject>(P + "Effects/HorizontalBoom");
		effects.verticalBoomEffect = Resources.Load<GameObject>(P + "Effects/VerticalBoom");
		effects.boomEffect = Resources.Load<GameObject>(P + "Effects/Boom");
		effects.barItemEffect = Resources.Load<GameObject>(P + "Effects/BarItem");
		BezierCurve curve = Child(ctrl, "BarItemCurve").AddComponent<BezierCurve>();
		// Four control points of a cubic Bezier curve, rising from y -4 to y 2 and swinging left,
		// then right.
		curve.pt0 = new Vector3(0, -4, 0); curve.pt1 = new Vector3(-1, -2, 0); curve.pt2 = new Vector3(1, -1, 0); curve.pt3 = new Vector3(0, 2, 0);
		curve.target = curve.transform;
		curve.speed = 1f;
		UIFactoryManager hp = Child(ctrl, "UIFactoryManager").AddComponent<UIFactoryManager>();
		hp.HpText = Resources.Load<GameObject>(P + "HpText");
		GameObject character = Child(ctrl, "Character");
		// The character stands 0.45 left of centre on the launch line, so it follows the battle
		// launch height.
		character.transform.position = new Vector3(-0.45f, launchY, 0);
		character.AddComponent<SpriteRenderer>();
		character.AddComponent<CharaterAni>();

		// 입력, 조준
		InputController input = Child(ctrl, "InputController").AddComponent<InputController>();
		if (battle)
		{
			// Battle input covers the whole 5.625 by 10 board, centred at the origin.
			Box(input.gameObject, new Vector3(0, 0, -5f), new Vector2(5.625f, 10f));
		}
		else
		{
			// Outside battle, the input box spans y -5 to 3 and InputOutCheck spans 3 to 5, so
			// together they cover the full 10-unit height.
			Box(input.gameObject, new Vector3(0, -1f, -5f), new Vector2(5.625f, 8f));
			Box(Child(ctrl, "InputOutCheck"), new Vector3(0, 4f, -5f), new Vector2(5.625f, 2f)).AddComponent<InputOutCheck>();
		}
		input.BallCheckPointTop = Child(ctrl, "BallCheckPointTop").transform;
		// The check points sit 0.3 above and below the launch line: at -2.58 and -3.18 normally,
		// and at -2.6 and -3.2 in battle.
		input.BallCheckPointTop.position = new Vector3(0, launchY + 0.3f, 0);
		input.BallCheckPointBottom = Child(ctrl, "BallCheckPointBottom").transform;
		input.BallCheckPointBottom.position = new Vector3(0, launchY - 0.3f, 0);
		input.shotDirectionController = Aim(ctrl, "ShotDirectionController", new Vector3(0, launchY, 0), 0);
		input.ShotDirection = input.shotDirectionController.GetComponent<ShotDirectionController>().ShotDirection1.transform;
		// Outside battle, the second aim and direction are the first ones again; battle replaces
		// them below with the top aim.
		input.shotDirectionController2 = input.shotDirectionController;
		input.ShotDirection2 = input.ShotDirection;
		input.playController = play;
		play.InputController = input;

		if (battle)
		{
			BattleObjectController bo = Child(ctrl, "BattleObjectController").AddComponent<BattleObjectController>();
			bo.ballCount1pText = Label(playUI.BattleMode, "BallCount1P");
			bo.ballCount2pText = Label(playUI.BattleMode, "BallCount2P");
			bo.battleScoreText1p = Label(playUI.BattleMode, "Score1P");
			bo.battleScoreText2p = Label(playUI.BattleMode, "Score2P");
			bo.loserList = new List<GameObject> { Inactive(UI(playUI.BattleMode, "Loser1P", 200, 100)), Inactive(UI(playUI.BattleMode, "Loser2P", 200, 100)) };
			bo.winnerList = new List<GameObject> { Inactive(UI(playUI.BattleMode, "Winner1P", 200, 100)), Inactive(UI(playUI.BattleMode, "Winner2P", 200, 100)) };
			bo.battleMapList = new List<int> { 1001, 1002, 1003, 1004, 2001, 2002, 2003, 2004, 3001, 3002 };
			bo.battleBrickControlList = new List<string> { "Obstacle_Object_Wall01", "Obstacle_Object_Wall02", "Obstacle_Object_Wall03", "Obstacle_Object_Wall04", "Obstacle_Object_Wall05",
				"Obstacle_Object_Wall06", "Obstacle_Object_Wall07", "Obstacle_Object_Wall08", "Obstacle_Object_Wall09", "Obstacle_Object_Wall10" };
			bo.bossBrickController = boss;
			bo.battleBallID = CharacterID.Character_002;	// 파워 볼 (두 줄, RewardGetItemPopup)
			// 아래 반 = 1P, 위 반 = 2P (캔버스 픽셀 좌표)
			GameObject bottomInput = UI(canvas, "BottomInput", 720, 640);
			bottomInput.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -320);
			GameObject topInput = UI(canvas, "TopInput", 720, 640);
			topInput.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 320);
			bo.bottomInputRect = input.battleBottomInputRect = bottomInput.GetComponent<RectTransform>();
			bo.topInputRect = input.battleTopInputRect = topInput.GetComponent<RectTransform>();
			play.BattleObjectController = bo;

			input.shotDirectionController.GetComponent<ShotDirectionController>().battleObjectController = bo;
			// The 2P aim sits at y 3.9 and is turned 180 degrees from the 1P aim.
			input.shotDirectionController2 = Aim(ctrl, "ShotDirectionController2", new Vector3(0, 3.9f, 0), 180);
			input.shotDirectionController2.GetComponent<ShotDirectionController>().battleObjectController = bo;
			input.ShotDirection2 = input.shotDirectionController2.GetComponent<ShotDirectionController>().ShotDirection1.transform;
		}

		root.SetActive(true);
	}

	// 조준 : ShotDirectionController (발사 위치, 2P 는 180도) + ShotDirection(Line) + ShotDirectionRotate(Line01, Line02)
	static GameObject Aim(GameObject parent, string name, Vector3 position, float angle)
	{
		GameObject go = Child(parent, name);
		go.transform.position = position;
		go.transform.rotation = Quaternion.Euler(0, 0, angle);
		ShotDirectionController sdc = go.AddComponent<ShotDirectionController>();
		GameObject d1 = Child(go, "ShotDirection");
		sdc.ShotDirection1 = d1.AddComponent<ShotDirection>();
		sdc.ShotDirection1.Lines = new[] { Line(d1, "Line", 0) };
		GameObject d2 = Child(go, "ShotDirectionRotate");
		ShotDirectionRotate rotate = d2.AddComponent<ShotDirectionRotate>();
		rotate.Line01 = Line(d2, "Line01", 11);
		rotate.Line02 = Line(d2, "Line02", -11);
		sdc.ShotDirection2 = rotate;
		return go;
	}

	/// <summary>
	/// ExpandLine's LineRenderer starts with three positions, while NormalLine's keeps the default
	/// count.
	/// </summary>
	static ShotLine Line(GameObject parent, string name, float angle)
	{
		GameObject go = Child(parent, name);
		go.transform.localRotation = Quaternion.Euler(0, 0, angle);
		ShotLine line = go.AddComponent<ShotLine>();
		GameObject normal = Child(go, "NormalLine");
		normal.AddComponent<LineRenderer>();
		line.NormalLine = normal.AddComponent<ShotNormalLine>();
		GameObject expand = Child(go, "ExpandLine");
		expand.AddComponent<LineRenderer>().positionCount = 3;
		line.ExpandLine = expand.AddComponent<ShotExpandLine>();
		return line;
	}

	// 바닥 체크 영역 (레이캐스트 무시 레이어)
	static BoxCollider2D Zone(GameObject parent, string name, float y)
	{
		// Box sets layer 5 first, so this switch to layer 2, Unity's built-in Ignore Raycast
		// layer, must come after it.
		GameObject go = Box(Child(parent, name), new Vector3(0, y, 0), new Vector2(5f, 0.1f));
		go.layer = 2;
		return go.GetComponent<BoxCollider2D>();
	}

	// 입력 영역 (UI 레이어, 카메라 쪽 z)
	static GameObject Box(GameObject go, Vector3 position, Vector2 size)
	{
		// Layer 5 is Unity's built-in UI layer; every box is a trigger, so it reports overlaps
		// without physical collisions.
		go.layer = 5;
		go.transform.position = position;
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = size;
		box.isTrigger = true;
		return go;
	}

	static GameObject Spawn(GameObject parent, string prefab)
	{
		// The rename drops the "(Clone)" suffix, so paths use the bare prefab name.
		GameObject go = Object.Instantiate(Resources.Load<GameObject>(P + prefab));
		go.name = prefab;
		// Passing true keeps the prefab's world position instead of reinterpreting it in the
		// parent's local space.
		go.transform.SetParent(parent.transform, true);
		return go;
	}

	static GameObject UI(GameObject parent, string name, float w, float h)
	{
		GameObject go = Child(parent, name);
		// Adding RectTransform replaces the plain Transform and keeps the parent set by Child.
		go.AddComponent<RectTransform>().sizeDelta = new Vector2(w, h);
		return go;
	}

	static Text Label(GameObject parent, string name)
	{
		// Every label is a 200 by 60 rect made by UI, with a Text on it.
		return UI(parent, name, 200, 60).AddComponent<Text>();
	}

	static GameObject Inactive(GameObject go)
	{
		// Returns the same object, so it can wrap a creation call inline.
		go.SetActive(false);
		return go;
	}
}

public static class BattleGameSceneBuilder
{
	public static void Build()
	{
		// Same layout as GameScene with the battle changes switched on, under the root name
		// BattleGameScene.
		GameSceneBuilder.BuildScene("BattleGameScene", true);
	}
}
