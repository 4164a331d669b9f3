/*
 * These tests drive boss mode through scripted Host runs and check the printed lines. Each script
 * answers the consent screen and lays a boss map. It opens a stage through its Stage button, plays
 * it with touch drags, then reads values back with show. The helpers only build command text: a
 * stage opening, an aimed drag, a shot recalled at once, n copies of a string. Several tests call
 * Run twice on one Host, so clear records and saved stage progress from the first run are read in
 * the second.
 */
using Xunit;

namespace GlowBricks.Tests
{
	// Boss stages: the map, boss play from data, clear, game over and continue, stage objects, saved stage.
	public class BossTests
	{
		/// <summary>
		/// Every test starts here: the consent answer, then the boss map scene with BossA as its
		/// argument, which lays the A stage buttons under Map.
		/// </summary>
		const string Start = "click /AgreeScene OnClick_Yes\nwait 1\nscene BossStageScene BossA\n";
		/// <summary>
		/// Stage buttons sit under this path as Stage plus the stage id. The assertions show 1001
		/// named A-1 and 3001 named C-1, so the thousands digit picks the boss and the rest is the
		/// stage number.
		/// </summary>
		const string Map = "/BossStageScene/Canvas/Map/Content/";
		/// <summary>
		/// This is the prefix for show expressions that read the controller's Instance fields, such
		/// as _turn, _moves and _brickCount.
		/// </summary>
		const string Boss = "BossBrickController.Instance.";

		static string Open(int bossID)
		{
			// The button must be on the map that is laid at the time; a C stage only exists after
			// the C tab is clicked. The two-second wait comes before the next command reads
			// GameScene.
			return $"click {Map}Stage{bossID} OnClickButton\nwait 2\n";
		}

		// A shot aimed at screen pixel x,y; the balls have time to come back.
		static string Shot(int x, int y)
		{
			// The touch goes down at x,y, moves one pixel down and lifts there. The y + 1 keeps
			// the move from being empty.
			return $"touch down {x} {y}\ntouch move {x} {y + 1}\ntouch up {x} {y + 1}\nwait 8\n";
		}

		// A shot whose balls are called back at once (BallResetButton): one move used.
		const string Wasted = "touch down 250 986\ntouch move 250 987\ntouch up 250 987\nwait 1\nclick /GameScene/Canvas/UI/BallResetButton OnClickButton\nwait 1\n";

		static string Repeat(string s, int n)
		{
			// Zero copies give an empty string. For example, Wasted repeated 13 times spends 13
			// moves.
			return string.Concat(System.Linq.Enumerable.Repeat(s, n));
		}

		// From MainScene the boss button opens the BossA map; the C tab lays C's stages, which play as BossC; the D tab offers the purchase.
		[Fact]
		public void BossTabsLayEachBossMap()
		{
			using (var host = new Host())
			{
				// The C tab lays the map again. The A-1 button is gone and C-1 appears, and after
				// going back to C its first stage is opened and played as BossC.
				string output = host.Run("click /AgreeScene OnClick_Yes\nscene MainScene\nclick /MainScene/BossModeButton OnClickButton\nwait 1\n"
					+ $"show {Map}Stage1001/Name\nclick /BossStageScene/Canvas/Tabs/BossC OnClickButton\nwait 0.1\nshow {Map}Stage1001\nshow {Map}Stage3001/Name\n"
					+ "show /BossStageScene/Canvas/BossDBuyButton\nclick /BossStageScene/Canvas/Tabs/BossD OnClickButton\nshow /BossStageScene/Canvas/BossDBuyButton\n"
					+ $"click /BossStageScene/Canvas/Tabs/BossC OnClickButton\nwait 0.1\n{Open(3001)}show /GameScene/Canvas/UI/BossMode/BossName\n");
				Assert.Contains("Stage1001/Name = A-1", output);
				Assert.Contains("Stage1001 = missing", output);
				Assert.Contains("Stage3001/Name = C-1", output);
				// The echoed command lines between the two shows tie the button's change to the D
				// tab click itself.
				Assert.Contains("BossDBuyButton = inactive\n> click /BossStageScene/Canvas/Tabs/BossD OnClickButton\n> show /BossStageScene/Canvas/BossDBuyButton\n/BossStageScene/Canvas/BossDBuyButton = active", output);
				Assert.Contains("BossMode/BossName = Laser Octopus 1", output);
			}
		}

		[Fact]
		public void MapStarsByTurnsBestKeptAndBossDBuy()
		{
			using (var host = new Host())
			{
				// Turn 14/15/16 (A-2/3/4): 4 shots of 14 = 3 stars, 10 of 15 = 2, 12 of 16 = 1; a worse clear keeps the best.
				string output = host.Run(Start + $"show {Map}Stage1001/Name\nshow {Map}Stage1002/Stars/Star1\n"
					+ "call UserManager.Instance.ClearBoss 1002 30 4 100\ncall UserManager.Instance.ClearBoss 1002 50 9 10\n"
					+ "call UserManager.Instance.ClearBoss 1003 40 10 100\ncall UserManager.Instance.ClearBoss 1004 40 12 100\n"
					+ $"scene BossStageScene BossA\nshow {Map}Stage1002/Stars/Star3\nshow {Map}Stage1002/ClearTime\n"
					+ $"show {Map}Stage1003/Stars/Star2\nshow {Map}Stage1003/Stars/Star3\nshow {Map}Stage1004/Stars/Star1\nshow {Map}Stage1004/Stars/Star2\n"
					+ "scene BossStageScene BossD\ncall UserManager.Instance.UseDiamond 40\nclick /BossStageScene/Canvas/BossDBuyButton OnClick\n"
					+ "click /BossStageScene/Canvas/NoticePopup OnClickNo\ncall UserManager.Instance.AddDiamond 20\n"
					+ "click /BossStageScene/Canvas/BossDBuyButton OnClick\nclick /BossStageScene/Canvas/NoticePopup OnClickYes\nwait 1\n"
					+ $"show UserManager.Instance.Diamond\nshow UserManager.Instance.GetBossClearShotCount 4020\nshow {Map}Stage4001/Stars/Star1\n"
					+ "show /BossStageScene/Canvas/BossDBuyButton\n");
				Assert.Contains("Stage1001/Name = A-1", output);
				// Before any clear, the A-2 button shows no first star.
				Assert.Contains("Stage1002/Stars/Star1 = inactive", output);
				// 1002 was cleared twice: first in 4 shots and 30 seconds, then in 9 shots and 50
				// seconds. The third star and the 30-second time remain, so the earlier, better
				// record is kept whole.
				Assert.Contains("Stage1002/Stars/Star3 = active", output);
				Assert.Contains("Stage1002/ClearTime = 00:00:30", output);
				Assert.Contains("Stage1003/Stars/Star2 = active", output);
				Assert.Contains("Stage1003/Stars/Star3 = inactive", output);
				Assert.Contains("Stage1004/Stars/Star1 = active", output);
				Assert.Contains("Stage1004/Stars/Star2 = inactive", output);
				// The first buy comes after UseDiamond 40; it is refused with this notice and
				// answered No. After AddDiamond 20 the second buy is confirmed and leaves 10
				// diamonds.
				Assert.Contains("Notice: You don't have enough diamonds.", output);
				Assert.Contains("Diamond = 10", output);
				// After the purchase D records exist: 4020 reports a shot count of 100 and 4001
				// shows a star. The buy button is then hidden.
				Assert.Contains("GetBossClearShotCount 4020 = 100", output);
				Assert.Contains("Stage4001/Stars/Star1 = active", output);
				Assert.Contains("BossDBuyButton = inactive", output);
			}
		}

		// After the Boss D purchase D-21 opens and plays; D-20 has the Mega button.
		[Fact]
		public void BossD21PlayableAfterThePurchase()
		{
			using (var host = new Host())
			{
				string output = host.Run(Start + "scene BossStageScene BossD\ncall UserManager.Instance.AddDiamond 20\nclick /BossStageScene/Canvas/BossDBuyButton OnClick\n"
					+ $"click /BossStageScene/Canvas/NoticePopup OnClickYes\nwait 1\nshow {Map}Stage4020 RectTransform.sizeDelta\n" + Open(4021)
					+ "show /GameScene/Canvas/UI/BossMode/BossName\n" + Shot(360, 870) + $"show {Boss}_turn\n");
				Assert.Contains("Stage4020 RectTransform.sizeDelta = (180.0, 220.0)", output);
				Assert.Contains("BossName = Plasma Dragon 21", output);
				// One shot in the opened D-21 stage sets the turn counter to 1, so the stage is
				// played and not only laid.
				Assert.Contains("_turn = 1", output);
			}
		}

		[Fact]
		public void BossPlayFromDataThenClearStoredAndShownOnTheMap()
		{
			using (var host = new Host())
			{
				// A-1: 9 gauge bricks (HP 10), the 3x3 boom in the middle takes its neighbours, then the top row.
				string script = Start + Open(1001) + "show /GameScene/Controllers/BossBrickController/BossA_001/Obstacle_Brick10 BoxCollider2D.size\n" + $"show {Boss}_moves\nshow {Boss}_brickCount\nshow /GameScene/Canvas/UI/BossMode/BossName\n"
					+ Shot(360, 870) + $"show {Boss}_turn\nshow {Boss}_brickCount\nshow /GameScene/Controllers/BossBrickController/BossA_001/Brick_Yellow1/HpText(Clone)\n";
				// Seven more shots along the bottom at these x positions finish the stage, eight
				// shots in all counting the first.
				foreach (int x in new[] { 322, 398, 360, 322, 398, 340, 380 })
					script += Shot(x, 986);
				script += "show /GameScene/Canvas/GameClearBoss\nshow /GameScene/Canvas/GameClearBoss/ClearTime\nshow /GameScene/Canvas/GameClearBoss/Score\n"
					+ "show UserManager.Instance.GetBossClearShotCount 1001\nshow UserManager.Instance.GetBossClearTime 1001\n"
					+ $"click /GameScene/Canvas/GameClearBoss OnClickHome\nwait 1\nshow {Map}Stage1001/ClearTime\nshow {Map}Stage1001/Stars/Star2\nshow {Map}Stage1001/Stars/Star3\n";
				string output = host.Run(script);
				// A-1 starts with 13 moves and 9 bricks on the controller before any shot.
				Assert.Contains("_moves = 13", output);
				Assert.Contains("_brickCount = 9", output);
				Assert.Contains("BossName = Neon Golem 1", output);
				// The echoed show command in the expected text means the count of 3 is read
				// straight after the first shot.
				Assert.Contains("_turn = 1\n> show BossBrickController.Instance._brickCount\nBossBrickController.Instance._brickCount = 3", output);
				Assert.Contains("Brick_Yellow1/HpText(Clone) = 3", output);	// the hp text on a fresh stage
				Assert.Contains("/GameScene/Canvas/GameClearBoss = active", output);
				Assert.Contains("GameClearBoss/ClearTime = 00:00:52", output);
				Assert.Contains("Obstacle_Brick10 BoxCollider2D.size = (0.9, 0.3)", output);	// three obstacle bricks side by side, one collider
				// The record holds 7 shots and 52 seconds, the same time shown by the clear screen
				// and the map. Seven shots give the second star but not the third.
				Assert.Contains("GetBossClearShotCount 1001 = 7", output);
				Assert.Contains("GetBossClearTime 1001 = 52", output);
				Assert.Contains("Stage1001/ClearTime = 00:00:52", output);
				Assert.Contains("Stage1001/Stars/Star2 = active", output);
				Assert.Contains("Stage1001/Stars/Star3 = inactive", output);
			}
		}

		[Fact]
		public void OutOfMovesGameOverThenContinueAddsMoves()
		{
			using (var host = new Host())
			{
				// Thirteen recalled shots use thirteen of A-2's 14 moves and the fourteenth ends
				// the stage. The game-over screen stays hidden until 2.5 seconds later.
				string output = host.Run(Start + Open(1002) + Repeat(Wasted, 13) + $"show {Boss}_turn\n" + Wasted
					+ "show /GameScene/Canvas/GameOverBoss\nwait 2.5\nshow /GameScene/Canvas/GameOverBoss\nshow /GameScene/Canvas/GameOverBoss/BossName\nshow UserManager.Instance.IsClearBoss 1002\n"
					+ $"show /GameScene/Canvas/GameOverBoss/ContinueTurn\nclick /GameScene/Canvas/GameOverBoss OnClickContinue\nwait 1\nshow {Boss}_moves\n"
					+ Wasted + $"show {Boss}_turn\n");
				Assert.Contains("_turn = 13", output);
				Assert.Contains("GameOverBoss = inactive\n> wait 2.5\n> show /GameScene/Canvas/GameOverBoss\n/GameScene/Canvas/GameOverBoss = active", output);
				Assert.Contains("GameOverBoss/BossName = Neon Golem 2", output);
				Assert.Contains("IsClearBoss 1002 = False", output);	// the game over's record is no clear
				Assert.Contains("ContinueTurn = +3", output);
				// Continue adds the three moves shown on its button, so 14 + 3 = 17. One more
				// recalled shot then takes the turn from 14 to 15.
				Assert.Contains("_moves = 17", output);
				Assert.Contains("_turn = 15", output);
			}
		}

		[Fact]
		public void StageObjectsFromLayouts()
		{
			using (var host = new Host())
			{
				// A-2: ItemF (slot 3 once selected) brings the control object in as the paddle, which drags move.
				const string Bar = "/GameScene/Canvas/UI/ItemBar/", Paddle = Boss + "brickControl.";
				// The A-2 layout's objects sit under this path, for example Brick_Yellow0 and
				// Obstacle_WallMove10.
				const string L = "/GameScene/Controllers/BossBrickController/BossA_002/";
				// ItemF is selected and two are given before the stage opens. One use from Slot3
				// leaves a count of 1.
				string output = host.Run(Start + "call UserManager.Instance.SelectItem ItemF\ncall UserManager.Instance.AddItem ItemF 2\n" + Open(1002)
					+ $"show {L}Obstacle_WallMove10 transform.position\nshow {L}Obstacle_WallSpin10 transform.eulerAngles\nwait 1\n"
					+ $"show {L}Obstacle_WallMove10 transform.position\nshow {L}Obstacle_WallSpin10 transform.eulerAngles\nwait 1\n"
					+ $"show {L}Obstacle_WallMove10 transform.position\n"
					+ $"show {Boss}_brickBossGageDic.Values\nshow {Paddle}name\nshow {Paddle}gameObject.activeSelf\n"
					+ $"touch down 700 300\ntouch move 700 301\ntouch up 700 301\nwait 2.04\nclick {Bar}Slot3 OnClickButton\nshow {Bar}Slot3/Count\n"
					+ $"show {Paddle}gameObject.activeSelf\ntouch down 360 300\ntouch move 600 300\nshow {Paddle}transform.position\n"
					+ $"touch move 200 300\nshow {Paddle}transform.position\ntouch up 200 300\nwait 8\nshow {Paddle}gameObject.activeSelf\nkey F2\n"
					// Line bricks clear their row (|dy| <= 0.05), column (|dx| <= 0.05) or both; the 3x3 gauge boom its neighbours.
					+ $"show {Boss}_brickCount\nclick {L}Brick_Boom_horizontal0 RemoveBrick\nwait 0.5\nshow {L}Brick_Yellow0\nshow {L}Brick_Yellow8\nshow {L}Brick_Blue1\n"
					+ $"click {L}Brick_Boom_vertical0 RemoveBrick\nwait 0.5\nshow {L}Brick_Blue1\nshow {L}Brick_Blue0\n"
					+ $"click {L}Brick_GageBoom3x30 RemoveBrick\nwait 0.5\nshow {L}Brick_BlueOn0\nshow {L}Brick_BlueOn1\nshow {L}Brick_Boom_cross0\n"
					+ $"click {L}Brick_Boom_cross0 RemoveBrick\nwait 0.5\nshow {L}Brick_RedOn1\nshow {L}Brick_RedOn2\nshow {L}Brick_Blue2\nshow {Boss}_brickCount\n");
				// TweenMove in a yoyo loop, TweenRotate in a restart loop
				Assert.Matches(@"WallMove10 transform.position = \(0.5, 0.0, 0.0\)\n.*\n.*WallSpin10 transform.eulerAngles = \(-0.0, 0.0, 102.9\)\n"
					+ @".*\n.*\n.*WallMove10 transform.position = \(1.5, 0.0, 0.0\)\n.*\n.*WallSpin10 transform.eulerAngles = \(-0.0, 0.0, 154.3\)\n"
					+ @".*\n.*\n.*WallMove10 transform.position = \(0.5, 0.0, 0.0\)\n", output);
				// The output prints each boom brick with its component type in parentheses, so the
				// layout gave each one its own boom class.
				Assert.Contains("Brick_Boom_horizontal0 (BrickHorizontalBoom)", output);
				Assert.Contains("Brick_Boom_vertical0 (BrickVerticalBoom)", output);
				Assert.Contains("Brick_Boom_cross0 (BrickCrossBoom)", output);
				Assert.Contains("Brick_GageBoom3x30 (BrickBossGageBoom)", output);
				// Before ItemF is used, the control object is already the paddle but is inactive.
				Assert.Contains("brickControl.name = Obstacle_Object_Wall040\n> show BossBrickController.Instance.brickControl.gameObject.activeSelf\n"
					+ "BossBrickController.Instance.brickControl.gameObject.activeSelf = False", output);
				Assert.Contains("Slot3/Count = 1\n> show BossBrickController.Instance.brickControl.gameObject.activeSelf\n"
					+ "BossBrickController.Instance.brickControl.gameObject.activeSelf = True", output);
				// Dragging from x 360 to 600 and then to 200 moves the paddle to x 2.7 and then to
				// -1.8, with y held at -2.1.
				Assert.Contains("transform.position = (2.7, -2.1, 0.0)", output);
				Assert.Contains("transform.position = (-1.8, -2.1, 0.0)", output);
				// Eight seconds after the shot the paddle is inactive again.
				Assert.Contains("wait 8\n> show BossBrickController.Instance.brickControl.gameObject.activeSelf\n"
					+ "BossBrickController.Instance.brickControl.gameObject.activeSelf = False", output);
				// There are 22 bricks before the booms. RemoveBrick is clicked on each boom brick
				// directly, and 3 bricks remain after all four.
				Assert.Contains("_brickCount = 22", output);
				// The horizontal boom takes Yellow0 and Yellow8 while Blue1, off its row, stays.
				// The vertical boom that follows takes Blue1 but leaves Blue0.
				Assert.Contains("Brick_Yellow0 = inactive", output);
				Assert.Contains("Brick_Yellow8 = inactive", output);
				Assert.Contains($"Brick_Yellow8 = inactive\n> show {L}Brick_Blue1\n{L}Brick_Blue1 = active", output);
				Assert.Contains("Brick_Blue1 = inactive", output);
				Assert.Contains("Brick_Blue0 = active", output);
				// The 3x3 gauge boom takes BlueOn0 and BlueOn1 but not the cross boom. The cross
				// boom then takes RedOn1 and RedOn2 and leaves Blue2.
				Assert.Contains("Brick_BlueOn0 = inactive", output);
				Assert.Contains("Brick_BlueOn1 = inactive", output);
				Assert.Contains("Brick_Boom_cross0 = active", output);
				Assert.Contains("Brick_RedOn1 = inactive", output);
				Assert.Contains("Brick_RedOn2 = inactive", output);
				Assert.Contains("Brick_Blue2 = active", output);
				Assert.Contains("_brickCount = 3", output);
				// No line of the run may carry the error marker.
				Assert.DoesNotContain("! error", output);

				// A-3: the item ball adds its 10 balls; the Mega brick (HP 54) takes its second and third sprites, then breaks.
				const string Balls = "/GameScene/Canvas/UI/BallCount";
				// The same Host goes back to the A map and opens A-3, whose controller reports a
				// Mega stage.
				output = host.Run("scene BossStageScene BossA\n" + Open(1003) + $"show {Boss}isMega\nshow {Balls}\n" + Shot(552, 640)
					+ $"show {Balls}\nshow /GameScene/Controllers/BossBrickController/BossA_003/Item_Ball0\n" + Repeat(Shot(360, 986), 3)
					+ $"show {Boss}Meganum\nshow /GameScene/Canvas/GameClearBoss\n");
				Assert.Contains("isMega = True", output);
				// The shot at 552,640 collects the item ball: x10 becomes x20 and the item is
				// hidden.
				Assert.Contains("BallCount = x10", output);
				Assert.Contains("BallCount = x20", output);
				Assert.Contains("Item_Ball0 = inactive", output);
				Assert.Contains("1차 파손 스프라이트", output);
				Assert.Contains("2차 파손 스프라이트", output);
				// Three more shots bring Meganum to 0 and clear the stage.
				Assert.Contains("Meganum = 0", output);
				Assert.Contains("GameClearBoss = active", output);

				// A-2, a shot at x 580: the tenth ball comes off the moving wall at x 0.7 too flat (past 89 degrees), is steepened and goes on leftwards
				using var fresh = new Host();
				// A new Host is used, so the A-2 progress saved by the earlier runs isn't restored
				// into this shot.
				output = fresh.Run(Start + Open(1002) + "touch down 580 986\ntouch move 580 987\ntouch up 580 987\nwait 1.5\n"
					+ "show /GameScene/Controllers/CharacterFactory/Character_000(Clone)010 transform.position\n");
				// The pattern only asks that the tenth ball's x starts with a minus sign.
				Assert.Matches(@"\(Clone\)010 transform.position = \(-\d", output);
			}
		}

		[Fact]
		public void SavedStageRestoredOnReopening()
		{
			using (var host = new Host())
			{
				// Two recalled shots in A-2 leave turn 2, and the save already holds 14 moves.
				string first = host.Run(Start + Open(1002) + Wasted + Wasted + $"show {Boss}_turn\nshow StageSaveManager.Instance.BossData.Moves\n");
				Assert.Contains("_turn = 2", first);
				Assert.Contains("BossData.Moves = 14", first);

				string second = host.Run("scene BossStageScene BossA\n" + Open(1002) + $"show {Boss}_turn\nshow {Boss}_moves\n" + Repeat(Wasted, 11)
					+ $"show {Boss}_turn\n" + Wasted + "wait 2.5\nshow /GameScene/Canvas/GameOverBoss\n");
				// Reopening A-2 on the same Host restores turn 2 and 14 moves. Eleven more
				// recalled shots reach turn 13, and the next one gives the game over, as in a
				// stage played without a break.
				Assert.Contains("_turn = 2\n", second);
				Assert.Contains("_moves = 14", second);
				Assert.Contains("_turn = 13", second);
				Assert.Contains("/GameScene/Canvas/GameOverBoss = active", second);
			}
		}

		[Fact]
		public void SavedStageKeepsBallsScoreAndBricksBrokenByABoom()
		{
			using (var host = new Host())
			{
				// A-1: the 3x3 boom takes its neighbours (Brick_Red0 among them), then the item ball adds 5 balls.
				const string L = "/GameScene/Controllers/BossBrickController/BossA_001/";
				// The same show commands read both runs.
				string show = $"show /GameScene/Canvas/UI/BallCount\nshow /GameScene/Canvas/UI/BossMode/Score\nshow {L}Brick_Red0\nshow {L}Item_Ball0\nshow {Boss}_brickCount\n";
				// The first run opens A-1 and takes two shots. The second only reopens it, so
				// every value it shows comes from the saved stage.
				string first = host.Run(Start + Open(1001) + Shot(360, 870) + Shot(206, 755) + show);
				string second = host.Run("scene BossStageScene BossA\n" + Open(1001) + show);
				foreach (string output in new[] { first, second })
				{
					// x15 is the starting 10 balls plus the item ball's 5.
					Assert.Contains("BallCount = x15\n", output);
					Assert.Contains("BossMode/Score = 110\n", output);
					Assert.Contains("Brick_Red0 = inactive", output);
					Assert.Contains("Item_Ball0 = inactive", output);
					Assert.Contains("_brickCount = 3\n", output);
				}
			}
		}
	}
}
