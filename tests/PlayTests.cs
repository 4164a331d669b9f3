using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace GlowBricks.Tests
{
	// Normal and Item mode through the host. Each turn the game logs "[play] turn T score S balls N bricks ROW.SLOT:HP ..."
	// (B = a ball brick) once the board has moved; the board is the same on every run (fixed random seed).
	public class PlayTests
	{
		const string Start = "click /AgreeScene OnClick_Yes\n";
		/// <summary>
		/// A press and release at one point fires a shot; 3 s lets the turn finish.
		/// </summary>
		const string Shoot = "touch down 360 990\ntouch up 360 990\nwait 3\n";
		const string Over = "/GameScene/Canvas/GameOver";

		static string[] Turns(string output)
		{
			return output.Split('\n').Where(l => l.StartsWith("[play] turn")).ToArray();
		}

		[Fact]
		public void ShotBreaksBricksScoresAndBringsLinesWithHpByLine()
		{
			using (var host = new Host())
			{
				// the gauge brick of line 0 (slot 5, 1 HP) is hit and breaks; the ball brick of slot 0 gives a ball
				const string Moving = "show /GameScene/Controllers/BrickBoard/Brick1/Ball transform.localPosition\n";
				// Two shows 0.5 s apart catch the moving ball brick's ball at two different
				// positions.
				string output = host.Run(Start + "scene GameScene Normal\nwait 1\n" + Moving + "wait 0.5\n" + Moving + "touch down 552 990\ntouch up 552 990\nwait 3\n"
					+ "show /GameScene/Canvas/UI/Score\ntouch down 72 928\ntouch up 72 928\nwait 3\n" + Shoot + Shoot + Shoot
					+ "show /GameScene/Canvas/UI/BallCount\n");
				string[] turns = Turns(output);
				// turns[0] is the board before any shot.
				Assert.Equal("[play] turn 1 score 0 balls 1 bricks 0.0:B 0.5:1", turns[0]);
				// the moving ball brick's ball goes to and fro
				Assert.Contains("Ball transform.localPosition = (0.0, 0.0, 0.0)\n", output);
				Assert.Contains("Ball transform.localPosition = (-0.2, 0.0, 0.0)\n", output);
				Assert.Equal("[play] turn 2 score 10 balls 1 bricks 0.0:B 1.0:0.5", turns[1]);
				Assert.Contains("/GameScene/Canvas/UI/Score = 10", output);
				// HP = line x 0.5 (1 on line 0); a hit takes 1 HP
				Assert.Matches(@"turn 4 .* 3\.3:1\.5 3\.4:1\.5", turns[3]);
				Assert.Matches(@"turn 5 score 40 balls 2 .* 4\.3:2", turns[4]);
				Assert.Contains("/GameScene/Canvas/UI/BallCount = x2", output);

				// a brick hit down to 9 HP shows its hp text
				using var fresh = new Host();
				output = fresh.Run("scene GameScene Normal\nwait 1\nshow /GameScene/Controllers/BrickBoard/Brick2 BrickGage.SetHP 10\n"
					+ "touch down 552 990\ntouch up 552 990\nwait 4\nshow /GameScene/Controllers/BrickBoard/Brick2/HpText(Clone)\n");
				// SetHP 10 and one hit leave 9.
				Assert.Contains("Brick2/HpText(Clone) = 9", output);
			}
		}

		[Fact]
		public void WarningThenGameOverThenContinueDestroysSixLines()
		{
			using (var host = new Host())
			{
				string warn = "show /GameScene/Controllers/EffectController/BackgroundWarningEffect\n";
				// Fourteen shots, each followed by a warning check, reach game over on turn 14.
				string output = host.Run(Start + "scene GameScene Normal\nwait 1\ntouch down 552 990\ntouch up 552 990\nwait 3\n"
					+ "touch down 72 928\ntouch up 72 928\nwait 3\n" + string.Concat(Enumerable.Repeat(Shoot + warn, 14))
					+ $"show {Over}\nshow {Over}/Score\nshow {Over}/BestScore\nshow {Over}/Turn\nshow UserManager.Instance.NormalModeBestScore\n"
					+ $"click {Over} OnClickContinue\nwait 2\nshow {Over}\n" + Shoot);
				Assert.Contains("BackgroundWarningEffect = inactive", output);
				Assert.Contains("BackgroundWarningEffect = active", output);
				Assert.Contains("[play] game over: score 180 best 180 turn 14", output);
				Assert.Contains($"{Over} = active", output);
				Assert.Contains($"{Over}/Score = 180", output);
				Assert.Contains($"{Over}/BestScore = 180", output);
				Assert.Contains($"{Over}/Turn = 14", output);
				Assert.Contains("UserManager.Instance.NormalModeBestScore = 180", output);
				// continue: the lowest six lines go (their item balls count), play goes on
				string after = output.Substring(output.IndexOf("OnClickContinue"));
				Assert.Contains($"{Over} = inactive", after);
				string[] turns = Turns(after);
				// Continue logs turn 14 again, with the same score and the six lowest lines gone.
				Assert.StartsWith("[play] turn 14 score 180 balls 5 bricks 8.5:4 ", turns[0]);
				Assert.StartsWith("[play] turn 15 ", turns[1]);
			}
		}

		// The board reaching the bottom ends the game before it is ready again: no item, no shot after it.
		[Fact]
		public void ItemGameOverRefusesItemsAndTouches()
		{
			using (var host = new Host())
			{
				const string Slot = "/GameScene/Canvas/UI/ItemBar/Slot0";
				string output = host.Run(Start + "call UserManager.Instance.AddItem ItemA 2\nscene GameScene Item\nwait 1\ntouch down 552 990\ntouch up 552 990\nwait 3\n"
					+ "touch down 72 928\ntouch up 72 928\nwait 3\n" + string.Concat(Enumerable.Repeat(Shoot, 14)) + $"show {Over}\nclick {Slot} OnClickButton\nshow {Slot}/Count\n"
					+ Shoot + "show /GameScene/Canvas/UI/BallResetButton Button.interactable\n");
				Assert.Contains($"{Over} = active", output);
				// 3 is the count a slot shows when 2 were added (see ItemModeSlotsAndEachItem), so
				// the click after game over used none.
				Assert.Contains($"{Slot}/Count = 3", output);
				Assert.Contains("BallResetButton Button.interactable = False", output);
			}
		}

		// Item F (the bottom bar) belongs to boss stages: Item mode lays the other selected items and hides the slot left over.
		[Fact]
		public void ItemModeLeavesOutItemF()
		{
			using (var host = new Host())
			{
				const string Bar = "/GameScene/Canvas/UI/ItemBar/";
				string output = host.Run(Start + "call UserManager.Instance.SelectItem ItemF\ncall UserManager.Instance.AddItem ItemF 2\ncall UserManager.Instance.AddItem ItemD 1\n"
					+ $"scene GameScene Item\nwait 1\nshow {Bar}Slot2/Count\nshow {Bar}Slot3\n");
				// ItemD sits at Slot3 when ItemF is not selected. Here it moved to Slot2, because
				// ItemF takes no slot.
				Assert.Contains($"{Bar}Slot2/Count = 1", output);
				Assert.Contains($"{Bar}Slot3 = inactive", output);
			}
		}

		// Pause (button or Escape) holds the board; Resume or Escape on the open Pause gives it back for the next shot.
		[Fact]
		public void PauseHoldsTheBoardUntilResumed()
		{
			using (var host = new Host())
			{
				const string Pause = "/GameScene/Canvas/Pause";
				string output = host.Run(Start + "scene GameScene Normal\nwait 1\nclick /GameScene/Controllers/PlayController OnClickPause\n"
					+ $"show {Pause}\n" + Shoot + $"click {Pause} OnClickResume\nshow {Pause}\n" + Shoot + $"key Escape\nshow {Pause}\nkey Escape\n" + Shoot);
				// Up to Resume only turn 1 is logged: the shot made while paused did not play.
				string paused = output.Substring(0, output.IndexOf("OnClickResume"));
				Assert.Contains($"{Pause} = active", paused);
				Assert.Single(Turns(paused));
				Assert.Contains($"{Pause} = missing", output);
				// The second Escape closes the Pause. The following shot plays turn 3, after turn
				// 2 from the shot that came after Resume.
				Assert.Matches(@"ShowPopup:Pause\n> show /GameScene/Canvas/Pause\n/GameScene/Canvas/Pause = active\n> key Escape\n(> .*\n)+\[play\] turn 3 ", output);
			}
		}

		[Fact]
		public void BoardScoreAndBallsAreRestoredAfterARestart()
		{
			using (var host = new Host())
			{
				string output = host.Run(Start + "scene GameScene Normal\nwait 1\ntouch down 552 990\ntouch up 552 990\nwait 3\n"
					+ "touch down 72 928\ntouch up 72 928\nwait 3\n" + Shoot + Shoot + "wait 1\n");
				Assert.Equal("[play] turn 5 score 40 balls 2 bricks 2.6:1 3.3:1.5 3.4:1.5 4.1:B 4.3:2", Turns(output)[4]);
				// Same Host, so the same save folder. This run reloads the game saved by the one
				// above.
				output = host.Run("scene GameScene Normal\nwait 1\nshow /GameScene/Canvas/UI/Score\nshow /GameScene/Canvas/UI/BallCount\n");
				// same line, score, balls and bricks (side-removed moving ball bricks show until their first frame)
				Assert.Equal("[play] turn 5 score 40 balls 2 bricks 0.0:B 2.6:1 3.3:1.5 3.4:1.5 4.1:B 4.3:2", Turns(output)[0]);
				Assert.Contains("Score = 40\n", output);
				Assert.Contains("BallCount = x2\n", output);
			}
		}

		// The back key's Pause, Home 1.5 s into a shot (line 1's brick broken, the ball brick's ball still falling):
		// the Normal button brings that moment back, the shot's points and ball counted, then play goes on with one new line.
		[Fact]
		public void PauseHomeMidShotComesBackAsThatGame()
		{
			using (var host = new Host())
			{
				string output = host.Run(Start + "scene GameScene Normal\nwait 1\ntouch down 552 990\ntouch up 552 990\nwait 3\n"
					+ "touch down 72 928\ntouch up 72 928\nwait 3\n" + Shoot + "touch down 360 990\ntouch up 360 990\nwait 1.5\n"
					+ "key Escape\nclick /GameScene/Canvas/Pause OnClickHome\nclick /MainScene/NormalModeButton OnClickButton\n"
					+ "click /MainScene/Canvas/Tutorial(Clone) OnClickClose\nwait 1\nshow /GameScene/Canvas/UI/Score\nshow /GameScene/Canvas/UI/BallCount\n" + Shoot);
				// Turns logged after Home. Turns(output)[3] is the last turn before leaving.
				string[] turns = Turns(output.Substring(output.IndexOf("OnClickHome")));
				Assert.Equal("[play] turn 4 score 30 balls 1 bricks 1.0:0.5 2.6:1 3.3:1.5 3.4:1.5", Turns(output)[3]);
				// 30 became 40 and 1 ball became 2: the broken brick and the caught ball brick's
				// ball both count, and brick 1.0 is gone.
				Assert.Equal("[play] turn 4 score 40 balls 2 bricks 0.0:B 2.6:1 3.3:1.5 3.4:1.5", turns[0]);
				Assert.Contains("Score = 40\n", output);
				Assert.Contains("BallCount = x2\n", output);
				// Only the restored turn and the one shot after it: coming back adds no extra
				// turn.
				Assert.Equal(2, turns.Length);
				Assert.StartsWith("[play] turn 5 ", turns[1]);
			}
		}

		[Fact]
		public void EffectsLooksResetCleanAndNewRecord()
		{
			using (var host = new Host())
			{
				string fx = "/GameScene/Controllers/EffectFactory/", line = "/GameScene/Controllers/ShotDirectionController/ShotDirection/Line/";
				string walls = "/GameScene/Controllers/WallController/", um = "call UserManager.Instance.";
				// With the Guide, Wall and Brick special items selected, the aim line, the walls
				// and the brick color change.
				string output = host.Run(Start + $"{um}AddSpecialItem Guide\n{um}SelectSpecialItem Guide\n{um}AddSpecialItem Wall\n{um}SelectSpecialItem Wall\n"
					+ $"{um}AddSpecialItem Brick\n{um}SelectSpecialItem Brick\nscene GameScene Normal\nwait 1\n"
					+ $"show {walls}SpecialWall\nshow {walls}NormalWall\nshow TempDataManager.Instance.GetData TempDataManager.Key.BrickColorIndex\n"
					// the aim shows the expanded line; the hit of 0.5 spawns pooled effects that go back to their pools
					+ $"show {fx}CircleParticle(Clone)001\ntouch down 552 990\nwait 0.1\nshow {line}ExpandLine\nshow {line}NormalLine\ntouch up 552 990\nwait 3\n"
					+ $"show {fx}CircleParticle(Clone)001\nshow {fx}BrickBreakerParticle(Clone)001\nshow {fx}StartParticle(Clone)001\n"
					// BallResetButton calls the balls back; a cleared board ends the shot at once
					+ "scene GameScene Normal\nwait 1\ntouch down 72 928\ntouch up 72 928\nwait 0.5\nclick /GameScene/Canvas/UI/BallResetButton OnClickButton\nshow CharaterAni.AniType\nwait 1\n"
					+ "touch down 360 990\ntouch up 360 990\nwait 0.5\ncall MessageManager.Instance.Send Play_Brick_Clean\nwait 1\n"
					+ "show /GameScene/Canvas/BestScoreDirection\n" + Shoot + Shoot + "show /GameScene/Canvas/BestScoreDirection\n");
				Assert.Contains($"{line}ExpandLine = active", output);
				Assert.Contains($"{line}NormalLine = inactive", output);
				Assert.Contains($"{walls}SpecialWall = active", output);
				Assert.Contains($"{walls}NormalWall = inactive", output);
				Assert.DoesNotContain("BrickColorIndex = 0", output);
				// Before the first hit the pooled effect does not exist yet. Afterwards it stays,
				// inactive, in its pool.
				Assert.Contains($"{fx}CircleParticle(Clone)001 = missing", output);
				Assert.Contains($"{fx}CircleParticle(Clone)001 = inactive", output);
				Assert.Contains($"{fx}BrickBreakerParticle(Clone)001 = inactive", output);
				Assert.Contains($"{fx}StartParticle(Clone)001 = inactive", output);
				// reset after 0.5 s (the character plays RELOAD, 3 then its frames 13), the clean after 0.5 s: each next turn within a second
				Assert.Matches(@"OnClickButton\n[^>]*> show CharaterAni.AniType\n\S+ = 1?3\n> wait 1\n\[play\] turn 3 ", output);
				Assert.Matches(@"Play_Brick_Clean\n> wait 1\n\[play\] turn 4 ", output);
				Assert.Contains("/GameScene/Canvas/BestScoreDirection = inactive", output);
				Assert.Contains("/GameScene/Canvas/BestScoreDirection = active", output);   // best 10 beaten
			}
		}

		[Fact]
		public void ItemModeSlotsAndEachItem()
		{
			using (var host = new Host())
			{
				string bar = "/GameScene/Canvas/UI/ItemBar/", items = "/GameScene/Controllers/";
				string output = host.Run(Start + "call UserManager.Instance.AddItem ItemA 2\ncall UserManager.Instance.AddItem ItemB 2\n"
					+ "call UserManager.Instance.AddItem ItemC 2\ncall UserManager.Instance.AddItem ItemD 1\ncall UserManager.Instance.AddItem ItemE 1\nscene GameScene Item\nwait 1\n"
					+ $"show {bar}Slot0/Count\nshow {bar}Slot3/Count\n"
					// A speeds the balls: the turn is over in 1.3 s
					+ $"touch down 360 990\ntouch up 360 990\nclick {bar}Slot0 OnClickButton\nwait 1.3\nshow {bar}Slot0/Count\nwait 2\n"
					// D: random directions, once the 2 s cool time of the shot is over
					+ $"touch down 700 300\ntouch up 700 300\nwait 2.1\nclick {bar}Slot3 OnClickButton\nshow {items}ItemDCheck\nwait 5\n"
					// C before the shot; B (from line 3) at the end
					+ $"click {bar}Slot2 OnClickButton\nshow {items}ItemCCheck\n" + Shoot
					+ $"click {bar}AddBallButton OnButtonClick\nwait 1\nshow /GameScene/Canvas/UI/BallCount\n"
					// E: shoots every turn until clicked again
					+ $"click {bar}AutoShotButton OnClickButton\n" + Shoot + $"wait 6\nclick {bar}AutoShotButton OnClickButton\nwait 8\n"
					// B from line 3 sweeps the lowest row away; the shot after it ends its turn (33 balls: give it time)
					+ $"click {bar}Slot1 OnClickButton\nshow {items}ItemBCheck\nwait 2\n" + Shoot + "wait 6\n"
					// C a second time: its area again goes once it has broken a brick
					+ $"click {bar}Slot2 OnClickButton\nwait 0.5\nshow {items}ItemCCheck/DestroyArea\n");
				Assert.Contains($"{bar}Slot0/Count = 3", output);
				Assert.Contains($"{bar}Slot3/Count = 1", output);
				// With A, turn 2 is logged within the 1.3 s wait.
				Assert.Matches(@"wait 1\.3\n\[play\] turn 2 ", output);
				Assert.Contains($"{bar}Slot0/Count = 2", output);
				Assert.Contains($"{items}ItemDCheck = active", output);
				Assert.Contains($"{items}ItemCCheck = active", output);
				Assert.Contains($"{items}ItemBCheck = active", output);
				string[] turns = Turns(output);
				Assert.Equal("[play] turn 3 score 10 balls 1 bricks 0.5:1 1.0:0.5 2.3:B 2.4:1", turns[2]);
				Assert.Equal("[play] turn 4 score 10 balls 2 bricks 0.5:1 1.0:0.5 2.4:1 3.1:1.5", turns[3]);   // C broke the ball brick 2.3: +1 ball
				Assert.Contains("/GameScene/Canvas/UI/BallCount = x32", output);
				Assert.True(turns.Length >= 6);   // turn 6 came with no touch (auto shot)
				Assert.StartsWith("[play] turn 7 ", turns[6]);
				Assert.Contains(" 3.1:1.5 ", turns[5]);
				// Brick 3.1 is still there on turn 6 and gone on turn 7, so B swept it away.
				Assert.DoesNotContain(" 3.1:", turns[6]);
				Assert.Contains($"{items}ItemCCheck/DestroyArea = inactive", output);
			}
		}
	}
}
