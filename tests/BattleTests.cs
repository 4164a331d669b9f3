using System.Linq;
using Xunit;

namespace GlowBricks.Tests
{
	// Battle mode: 1P shoots from the bottom half, 2P from the top half, in turn, two balls a shot (the Power Ball,
	// Character_002); each ball that reaches a player's wall (1P bottom, 2P top) counts "-N" for that player; when the
	// map's bricks are all broken the player with fewer wins the round; the first to three wins the match.
	public class BattleTests
	{
		const string Ui = "/BattleGameScene/Canvas/UI/BattleMode/";
		const string Map = "/BattleGameScene/Controllers/BossBrickController/";
		const string Start = "click /AgreeScene OnClick_Yes\nscene BattleGameScene Battle\nwait 1\n";
		/// <summary>
		/// Screen y 420 is in 1P's bottom half and y 860 in 2P's top half. The y 900 and y 400
		/// touches below use the same split.
		/// </summary>
		const string Shot1P = "touch down 200 420\ntouch move 210 440\ntouch up 210 440\nwait 10\n";
		const string Shot2P = "touch down 520 860\ntouch move 510 840\ntouch up 510 840\nwait 10\n";

		// From MainScene the Battle button starts a match: the battle panel, both paddles, the map and the Power Ball offer.
		[Fact]
		public void StartBuildsMapAndPaddles()
		{
			using (var host = new Host())
			{
				string output = host.Run("click /AgreeScene OnClick_Yes\nscene MainScene\nclick /MainScene/BattleModeButton OnClickButton\nwait 1\n"
					+ $"show /BattleGameScene/Canvas/UI/BattleMode\nshow {Map}1P_Obstacle_Object\nshow {Map}2P_Obstacle_Object\nshow {Map}BossA_001/Brick_Red0 BrickBossGage.HP\n"
					+ "show /BattleGameScene/Canvas/RewardGetItemPopup\n"
					+ $"touch down 100 300\ntouch move 40 300\nshow {Map}2P_Obstacle_Object transform.position\ntouch up 40 300\n"
					// two fingers, the first lifts: the second still drags its paddle; a cancelled finger holds nothing
					+ $"touch down 100 300\ntouch down 520 900 1\ntouch up 100 300\ntouch move 420 900 1\nshow {Map}1P_Obstacle_Object transform.position\ntouch up 420 900 1\n"
					+ $"touch down 100 300\ntouch cancel 100 300\ntouch down 300 900\ntouch move 300 901\nshow {Map}1P_Obstacle_Object transform.position\n");
				Assert.Contains("/BattleGameScene/Canvas/UI/BattleMode = active", output);
				Assert.Contains($"{Map}1P_Obstacle_Object = active", output);
				Assert.Contains($"{Map}2P_Obstacle_Object = active", output);
				// Each map gauge brick starts at HP 10.
				Assert.Contains("BrickBossGage.HP = 10", output);
				Assert.Contains("/BattleGameScene/Canvas/RewardGetItemPopup = active", output);
				// The touch moved to x 40, yet the paddle stops at x -1.6.
				Assert.Contains("2P_Obstacle_Object transform.position = (-1.6, -3.2, -10.0)", output);	// the bottom paddle, held inside the board
				Assert.Contains("1P_Obstacle_Object transform.position = (0.5, 4.2, -10.0)", output);
				Assert.Contains("1P_Obstacle_Object transform.position = (-0.5, 4.2, -10.0)", output);
			}
		}

		[Fact]
		public void PlayersShootInTurnAndBallsCount()
		{
			using (var host = new Host())
			{
				string output = host.Run(Start
					+ "touch down 360 900\ntouch up 360 900\nwait 3\n"      // 2P's half: not 2P's turn yet
					+ $"show {Ui}BallCount1P\n" + Shot1P + $"show {Ui}BallCount2P\n"
					+ "touch down 360 400\ntouch up 360 400\nwait 3\n"      // 1P again: not 1P's turn
					+ Shot2P + $"show {Ui}BallCount1P\n");
				// Touches in the wrong player's half log no turn line, so there are exactly two.
				string[] turns = output.Split('\n').Where(l => l.StartsWith("[play] battle turn")).ToArray();
				Assert.Equal(2, turns.Length);
				Assert.StartsWith("[play] battle turn: 2P", turns[0]);
				Assert.StartsWith("[play] battle turn: 1P", turns[1]);
				// The trailing newline makes "00" the whole value, not the start of a longer one.
				Assert.Contains($"{Ui}BallCount1P = 00\n", output);	// shown from the first round's start
				Assert.Contains($"{Ui}BallCount2P = -2", output);		// 1P's two balls reached the top wall
				Assert.Contains($"{Ui}BallCount1P = -2", output);		// 2P's two reached the bottom wall
			}
		}

		// A match played by touches: each turn the player aims from a touch in their own half at x (which moves their
		// paddle there too) and shoots; the same aims every turn, 91 turns each.
		static string Play(int x1, int x2)
		{
			// 91 pairs of turns at wait 4 each give 728 seconds of game time in one run.
			return string.Concat(Enumerable.Repeat($"touch down {x1} 500\ntouch move {x1} 501\ntouch up {x1} 501\nwait 4\n"
				+ $"touch down {x2} 780\ntouch move {x2} 779\ntouch up {x2} 779\nwait 4\n", 91));
		}

		const string Popup = "/BattleGameScene/Canvas/BattleGameOverPopup";

		// Fewer balls reach 2P's wall than 1P's in every round: 1P wins 3-0, the popup ends the match, Rematch starts anew.
		[Fact]
		public void OnePWinsTheMatchThenRematch()
		{
			using (var host = new Host())
			{
				// 1P aims at x 420 and 2P at x 220. These aims favour 1P in every round.
				string output = host.Run(Start + Play(420, 220) + $"show {Ui}Winner1P\nshow {Ui}Score1P\nshow {Popup}/RematchButton\n"
					+ $"click {Popup} OnClickRematch\nwait 1\nshow {Popup}\nshow {Ui}Score1P\nshow {Ui}BallCount1P\n");
				string[] rounds = output.Split('\n').Where(l => l.StartsWith("[play] battle round over")).ToArray();
				Assert.Equal(3, rounds.Length);
				Assert.All(rounds, l => Assert.EndsWith("winner mark 1P, loser mark 2P", l));
				Assert.Contains($"{Ui}Winner1P = active", output);
				// The score shows 1P's 3 in yellow, with 0 on the next line.
				Assert.Contains($"{Ui}Score1P = <color=yellow>3</color>\n0", output);
				Assert.Contains($"{Popup}/RematchButton = active", output);
				// BattleGameScene loads once from Start and once more from Rematch.
				Assert.Equal(2, output.Split('\n').Count(l => l == "[scene] BattleGameScene loaded"));
				// The reloaded scene has no game-over popup and an empty score.
				Assert.Contains($"{Popup} = missing", output);
				Assert.Contains($"{Ui}Score1P = \n", output);
				Assert.Contains($"{Ui}BallCount1P = 00", output);
			}
		}

		// The other way round: more balls reach 1P's wall, 2P wins 3-0; Home leaves for MainScene.
		[Fact]
		public void TwoPWinsTheMatchThenHome()
		{
			using (var host = new Host())
			{
				// Both aim at x 320, which favours 2P in every round.
				string output = host.Run(Start + Play(320, 320) + $"show {Ui}Winner2P\nshow {Ui}Score2P\nshow {Popup}/HomeButton\n"
					+ $"click {Popup} OnClickHome\nwait 1\n");
				string[] rounds = output.Split('\n').Where(l => l.StartsWith("[play] battle round over")).ToArray();
				Assert.Equal(3, rounds.Length);
				Assert.All(rounds, l => Assert.EndsWith("winner mark 2P, loser mark 1P", l));
				Assert.Contains($"{Ui}Winner2P = active", output);
				Assert.Contains($"{Ui}Score2P = <color=yellow>3</color>\n0", output);
				Assert.Contains($"{Popup}/HomeButton = active", output);
				Assert.Contains("[scene] MainScene loaded", output);
			}
		}
	}
}
