using System.Linq;
using Xunit;

namespace GlowBricks.Tests
{
	// Battle mode: 1P shoots from the bottom half, 2P from the top half, in turn, one ball a shot (the Power Ball,
	// Character_002, aims two lines); each ball spent counts "-N"; when the map's bricks are all broken the player who spent fewer
	// balls wins the round; the first to three wins the match.
	public class BattleTests
	{
		const string Ui = "/BattleGameScene/Canvas/UI/BattleMode/";
		const string Map = "/BattleGameScene/Controllers/BossBrickController/";
		const string Start = "click /AgreeScene OnClick_Yes\nscene BattleGameScene Battle\nwait 1\n";
		const string Shot1P = "touch down 200 420\ntouch move 210 440\ntouch up 210 440\nwait 10\n";
		const string Shot2P = "touch down 520 860\ntouch move 510 840\ntouch up 510 840\nwait 10\n";

		// The first map (deterministic: BossA_001) broken through the game's bricks, as balls would.
		static string BreakFirstMap()
		{
			string[] bricks = { "Brick_Red0", "Brick_Red1", "Brick_Red2", "Brick_Red3", "Brick_Red4", "Brick_Boom3x30", "Brick_Yellow0", "Brick_Yellow1", "Brick_Yellow2" };
			return string.Concat(bricks.Select(b => $"show {Map}BossA_001/{b} {(b.StartsWith("Brick_Boom") ? "BrickBossBoom" : "BrickBossGage")}.UpdateHP 0\n")) + "wait 0.5\n";
		}

		// From MainScene the Battle button starts a match: the battle panel and both paddles.
		[Fact]
		public void BattleModeButtonStartsAMatch()
		{
			using (var host = new Host())
			{
				string output = host.Run("click /AgreeScene OnClick_Yes\nscene MainScene\nclick /MainScene/BattleModeButton OnClickButton\nwait 1\n"
					+ $"show /BattleGameScene/Canvas/UI/BattleMode\nshow {Map}1P_Obstacle_Object\nshow {Map}2P_Obstacle_Object\n");
				Assert.Contains("/BattleGameScene/Canvas/UI/BattleMode = active", output);
				Assert.Contains($"{Map}1P_Obstacle_Object = active", output);
				Assert.Contains($"{Map}2P_Obstacle_Object = active", output);
			}
		}

		[Fact]
		public void StartBuildsMapAndPaddles()
		{
			using (var host = new Host())
			{
				string output = host.Run(Start + $"show {Map}1P_Obstacle_Object\nshow {Map}2P_Obstacle_Object\nshow {Map}BossA_001/Brick_Red0 BrickBossGage.HP\n"
					+ "show /BattleGameScene/Canvas/RewardGetItemPopup\n"
					+ $"touch down 100 300\ntouch move 40 300\nshow {Map}2P_Obstacle_Object transform.position\ntouch up 40 300\n");
				Assert.Contains($"{Map}1P_Obstacle_Object = active", output);
				Assert.Contains($"{Map}2P_Obstacle_Object = active", output);
				Assert.Contains("BrickBossGage.HP = 10", output);
				Assert.Contains("/BattleGameScene/Canvas/RewardGetItemPopup = active", output);
				Assert.Contains("2P_Obstacle_Object transform.position = (-1.6, -3.2, -10.0)", output);	// the bottom paddle, held inside the board
			}
		}

		[Fact]
		public void PlayersShootInTurnAndBallsCount()
		{
			using (var host = new Host())
			{
				string output = host.Run(Start
					+ "touch down 360 900\ntouch up 360 900\nwait 3\n"      // 2P's half: not 2P's turn yet
					+ $"show {Ui}BallCount2P\n" + Shot1P + $"show {Ui}BallCount1P\n"
					+ "touch down 360 400\ntouch up 360 400\nwait 3\n"      // 1P again: not 1P's turn
					+ Shot2P + $"show {Ui}BallCount2P\n");
				string[] turns = output.Split('\n').Where(l => l.StartsWith("[play] battle turn")).ToArray();
				Assert.Equal(2, turns.Length);
				Assert.StartsWith("[play] battle turn: 2P", turns[0]);
				Assert.StartsWith("[play] battle turn: 1P", turns[1]);
				Assert.Contains($"{Ui}BallCount2P = \n", output);
				Assert.Contains($"{Ui}BallCount1P = -1", output);
				Assert.Contains($"{Ui}BallCount2P = -1", output);
			}
		}

		// 1P spent 2 balls, 2P 1 when the map is broken: 2P wins the round; a new round starts on a new map with 1P.
		[Fact]
		public void RoundGoesToFewerBallsAndANewMapStarts()
		{
			using (var host = new Host())
			{
				string output = host.Run(Start + Shot1P + Shot2P + Shot1P + BreakFirstMap() + "wait 8\n"
					+ $"show {Ui}Winner2P\nshow {Ui}BallCount1P\n");
				string[] lines = output.Split('\n');
				Assert.Contains("[play] battle round over: balls 1P -2 2P 00, wins 1P <color=yellow>0</color> 2P <color=yellow>1</color>, winner mark 2P, loser mark 1P", lines);
				Assert.Contains($"{Ui}Winner2P = inactive", output);	// hidden again for the new round
				Assert.Contains($"{Ui}BallCount1P = 00", output);
				Assert.Equal(2, lines.Count(l => l.StartsWith("[play] battle round start")));
			}
		}

		// The rule itself: 2P spent more balls than 1P, so 1P wins. Then three rounds scored at once (no ball spent: 2P
		// wins a tie) give 2P its third win: the match ends and BattleGameOverPopup is asked for.
		[Fact]
		public void FewerBallsWinsAndThreeRoundsEndTheMatch()
		{
			using (var host = new Host())
			{
				string moreFor2P = "call MessageManager.Instance.Send Battle_Ball_Count_Update null 1\n";
				string round = "call MessageManager.Instance.Send Battle_Score_Update null null\nwait 3\n";
				string output = host.Run(Start + Shot1P + moreFor2P + moreFor2P + moreFor2P + $"show {Ui}BallCount2P\n"
					+ BreakFirstMap() + $"show {Ui}Winner1P\nwait 3\n" + round + round + round + $"show {Ui}Winner2P\n");
				Assert.Contains($"{Ui}BallCount2P = -3", output);
				Assert.Contains("[play] battle round over: balls 1P -1 2P -3, wins 1P <color=yellow>1</color> 2P <color=yellow>0</color>, winner mark 1P, loser mark 2P", output);
				Assert.Contains($"{Ui}Winner1P = active", output);
				Assert.Contains("ShowPopup:BattleGameOverPopup", output);
				Assert.Contains($"{Ui}Winner2P = active", output);
				Assert.Equal(1, output.Split('\n').Count(l => l == "ShowPopup:BattleGameOverPopup"));
			}
		}
	}
}
