using System.Linq;
using Xunit;

namespace GlowBricks.Tests
{
	// Battle mode: 1P shoots from the bottom half, 2P from the top half, in turn; each ball spent counts "-N".
	public class BattleTests
	{
		[Fact]
		public void PlayersShootInTurnAndBallsCount()
		{
			using (var host = new Host())
			{
				string ui = "/BattleGameScene/Canvas/UI/BattleMode/";
				string output = host.Run("click /AgreeScene OnClick_Yes\nscene BattleGameScene Battle\nwait 1\n"
					+ "touch down 360 900\ntouch up 360 900\nwait 3\n"      // 2P's half: not 2P's turn yet
					+ $"show {ui}BallCount2P\ntouch down 360 400\ntouch up 360 400\nwait 3\nshow {ui}BallCount1P\n"
					+ $"touch down 360 400\ntouch up 360 400\nwait 3\n"      // 1P again: not 1P's turn
					+ $"touch down 360 900\ntouch up 360 900\nwait 3\nshow {ui}BallCount2P\n");
				string[] turns = output.Split('\n').Where(l => l.StartsWith("[play] battle turn")).ToArray();
				Assert.Equal(2, turns.Length);
				Assert.StartsWith("[play] battle turn: 2P", turns[0]);
				Assert.StartsWith("[play] battle turn: 1P", turns[1]);
				Assert.Contains($"{ui}BallCount2P = \n", output);
				Assert.Contains($"{ui}BallCount1P = -1", output);
				Assert.Contains($"{ui}BallCount2P = -1", output);
			}
		}
	}
}
