using Xunit;

namespace GlowBricks.Tests
{
	// Boss stages (issue 6): the map, boss play from data, clear, game over and continue, stage objects, saved stage.
	public class BossTests
	{
		const string Start = "click /AgreeScene OnClick_Yes\nwait 1\nscene BossStageScene BossA\n";
		const string Map = "/BossStageScene/Canvas/Map/Content/";
		const string Boss = "BossBrickController.Instance.";

		static string Open(int bossID)
		{
			return $"click {Map}Stage{bossID} OnClickButton\nwait 2\n";
		}

		// A shot aimed at screen pixel x,y; the balls have time to come back.
		static string Shot(int x, int y)
		{
			return $"touch down {x} {y}\ntouch move {x} {y + 1}\ntouch up {x} {y + 1}\nwait 8\n";
		}

		// A shot whose balls are called back at once (BallResetButton): one move used.
		const string Wasted = "touch down 250 986\ntouch move 250 987\ntouch up 250 987\nwait 1\nclick /GameScene/Canvas/UI/BallResetButton OnClickButton\nwait 1\n";

		static string Repeat(string s, int n)
		{
			return string.Concat(System.Linq.Enumerable.Repeat(s, n));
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
				Assert.Contains("Stage1002/Stars/Star1 = inactive", output);
				Assert.Contains("Stage1002/Stars/Star3 = active", output);
				Assert.Contains("Stage1002/ClearTime = 00:00:30", output);
				Assert.Contains("Stage1003/Stars/Star2 = active", output);
				Assert.Contains("Stage1003/Stars/Star3 = inactive", output);
				Assert.Contains("Stage1004/Stars/Star1 = active", output);
				Assert.Contains("Stage1004/Stars/Star2 = inactive", output);
				Assert.Contains("Notice: You don't have enough diamonds.", output);
				Assert.Contains("Diamond = 10", output);
				Assert.Contains("GetBossClearShotCount 4020 = 100", output);
				Assert.Contains("Stage4001/Stars/Star1 = active", output);
				Assert.Contains("BossDBuyButton = inactive", output);
			}
		}

		[Fact]
		public void BossPlayFromDataThenClearStoredAndShownOnTheMap()
		{
			using (var host = new Host())
			{
				// 9 gauge bricks (HP 10), the 3x3 boom in the middle takes its neighbours, then the top row.
				string script = Start + Open(1001) + $"show {Boss}_moves\nshow {Boss}_brickCount\nshow /GameScene/Canvas/UI/BossMode/BossName\n"
					+ Shot(360, 870) + $"show {Boss}_turn\nshow {Boss}_brickCount\n";
				foreach (int x in new[] { 322, 398, 360, 322, 398, 340, 380 })
					script += Shot(x, 986);
				script += "show /GameScene/Canvas/GameClearBoss\nshow /GameScene/Canvas/GameClearBoss/ClearTime\nshow /GameScene/Canvas/GameClearBoss/Score\n"
					+ "show UserManager.Instance.GetBossClearShotCount 1001\nshow UserManager.Instance.GetBossClearTime 1001\n"
					+ $"click /GameScene/Canvas/GameClearBoss OnClickHome\nwait 1\nshow {Map}Stage1001/ClearTime\nshow {Map}Stage1001/Stars/Star2\nshow {Map}Stage1001/Stars/Star3\n";
				string output = host.Run(script);
				Assert.Contains("_moves = 13", output);
				Assert.Contains("_brickCount = 9", output);
				Assert.Contains("BossName = Neon Golem 1", output);
				Assert.Contains("_turn = 1\n> show BossBrickController.Instance._brickCount\nBossBrickController.Instance._brickCount = 3", output);
				Assert.Contains("/GameScene/Canvas/GameClearBoss = active", output);
				Assert.Contains("GameClearBoss/ClearTime = 00:00:52", output);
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
				string output = host.Run(Start + Open(1002) + Repeat(Wasted, 13) + $"show {Boss}_turn\n" + Wasted
					+ "show /GameScene/Canvas/GameOverBoss\nwait 2.5\nshow /GameScene/Canvas/GameOverBoss\nshow /GameScene/Canvas/GameOverBoss/BossName\n"
					+ $"show /GameScene/Canvas/GameOverBoss/ContinueTurn\nclick /GameScene/Canvas/GameOverBoss OnClickContinue\nwait 1\nshow {Boss}_moves\n"
					+ Wasted + $"show {Boss}_turn\n");
				Assert.Contains("_turn = 13", output);
				Assert.Contains("GameOverBoss = inactive\n> wait 2.5\n> show /GameScene/Canvas/GameOverBoss\n/GameScene/Canvas/GameOverBoss = active", output);
				Assert.Contains("GameOverBoss/BossName = Neon Golem 2", output);
				Assert.Contains("ContinueTurn = +3", output);
				Assert.Contains("_moves = 17", output);
				Assert.Contains("_turn = 15", output);
			}
		}

		[Fact]
		public void StageObjectsFromLayouts()
		{
			using (var host = new Host())
			{
				// lines, 2x2, moving and spinning walls, triangle, item ball, control object; A-1: merged obstacles; A-3: Mega.
				string output = host.Run(Start + Open(1002)
					+ $"show {Boss}_brickBossGageDic.Values\nshow {Boss}brickControl.name\nshow {Boss}_bossBricks.transform.childCount\n"
					+ "key F2\n" + Shot(360, 986) + $"show {Boss}_score\n"
					+ "scene BossStageScene BossA\n" + Open(1003) + $"show {Boss}isMega\nshow {Boss}Meganum\n");
				Assert.Contains("Brick_Boom_horizontal0 (BrickHorizontalBoom)", output);
				Assert.Contains("Brick_Boom_vertical0 (BrickVerticalBoom)", output);
				Assert.Contains("Brick_Boom_cross0 (BrickCrossBoom)", output);
				Assert.Contains("Brick_GageBoom3x30 (BrickBossGageBoom)", output);
				Assert.Contains("brickControl.name = Obstacle_Object_Wall040", output);
				Assert.Contains("isMega = True", output);
				Assert.DoesNotContain("! error", output);
			}
		}

		[Fact]
		public void SavedStageRestoredOnReopening()
		{
			using (var host = new Host())
			{
				string first = host.Run(Start + Open(1002) + Wasted + Wasted + $"show {Boss}_turn\nshow StageSaveManager.Instance.BossData.Moves\n");
				Assert.Contains("_turn = 2", first);
				Assert.Contains("BossData.Moves = 14", first);

				string second = host.Run("scene BossStageScene BossA\n" + Open(1002) + $"show {Boss}_turn\nshow {Boss}_moves\n" + Repeat(Wasted, 11)
					+ $"show {Boss}_turn\n" + Wasted + "wait 2.5\nshow /GameScene/Canvas/GameOverBoss\n");
				Assert.Contains("_turn = 2\n", second);
				Assert.Contains("_moves = 14", second);
				Assert.Contains("_turn = 13", second);
				Assert.Contains("/GameScene/Canvas/GameOverBoss = active", second);
			}
		}
	}
}
