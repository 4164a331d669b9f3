/*
 * Drives the map tool's palette through one host script and checks the printed lines. The script
 * first shows the starting state, then selects bricks and toggles the brush with Space. After that
 * it switches through the block-size sets and flips the palette's enabled state. Each "show"
 * echoes the command and prints "path = value", so the asserts can check both values and their
 * order.
 */
using Xunit;

namespace GlowBricks.Tests
{
	public class MapToolTests
	{
		/// <summary>
		/// Palette is a scene path for click and show. Put and Ctl are prefixes that reach members
		/// of two singletons, such as Put + "BrushType".
		/// </summary>
		const string Palette = "/MapTool/Canvas/Palette", Put = "MTool_ObjectPutManager.Instance.";
		const string Ctl = "Singleton<MTool_ObjectButtonController>.Instance.";

		[Fact]
		public void PaletteSizesSelectionSpaceAndBrush()
		{
			using (var host = new Host())
			{
				// Only one process runs, so each later step sees the state left by the earlier
				// ones. For example, the second Space starts from the Remove selection made by the
				// first.
				string o = host.Run(
					"scene MapTool\n" +
					$"show {Put}blockSizeType\nshow {Put}SelectedObjectName\nshow {Put}BrushType\n" +
					$"show {Palette}/Content/Brick_Blue/Select\nshow {Palette}/Disable\n" +
					$"show \"{Palette}/Content/Brick_Blue/New Game Object/Brick_Blue(Clone)\"\n" +
					$"click {Palette}/Content/Brick_Red OnClickButton\n" +
					$"show {Put}SelectedObjectName\nshow {Palette}/Content/Brick_Red/Select\nshow {Palette}/Content/Brick_Blue/Select\n" +
					$"key Space\nshow {Put}SelectedObjectName\nshow {Put}BrushType\nshow {Palette}/Content/Remove/Select\n" +
					$"key Space\nshow {Put}SelectedObjectName\nshow {Put}BrushType\n" +
					$"click {Palette}/Content/Remove OnClickButton\nshow {Put}BrushType\n" +
					$"click {Palette} InitBlockItems TwoByTwo\nshow {Put}blockSizeType\nshow {Ctl}_buttonDic.Count\nshow {Ctl}Content.childCount\n" +
					$"click {Palette} InitBlockItems TwoByThree\nshow {Ctl}scrollContent.sizeDelta\n" +
					$"click {Palette} InitBlockItems ThreeByThree\nshow {Ctl}_buttonDic.Count\n" +
					$"click {Palette} InitBlockItems Figure\nshow {Ctl}scrollContent.sizeDelta\nshow {Ctl}_buttonDic.Keys\nwait 1\n" +
					$"show \"{Palette}/Content/Obstacle_WallMove1/New Game Object/Obstacle_WallMove1(Clone)\"\n" +
					$"click {Palette} InitBlockItems Mega\nshow {Put}blockSizeType\nshow {Ctl}_buttonDic.Keys\n" +
					$"click {Palette} SetEnable false\nshow {Palette}/Disable\nclick {Palette} SetEnable true\nshow {Palette}/Disable\n");

				// Host joins stderr to stdout, so this also fails on anything the process writes
				// as an error.
				Assert.DoesNotContain("error", o);
				// Newlines become spaces so that ".*" can span lines and the regex fixes the
				// order. "\s" after each value stops a longer value from matching, for example
				// OneByOne followed by more text.
				Assert.Matches(@"blockSizeType = OneByOne\s.*SelectedObjectName = Brick_Blue\s.*BrushType = Drawing\s" +
					@".*Brick_Blue/Select = active\s.*Disable = inactive\s.*Brick_Blue\(Clone\) = active", o.Replace("\n", " "));
				// click Brick_Red, Space, Space, Remove
				Assert.Matches(@"Name = Brick_Red .*Brick_Red/Select = active .*Brick_Blue/Select = inactive" +
					@" .*Name = Remove .*BrushType = Erase .*Remove/Select = active" +
					@" .*Name = Brick_Red .*BrushType = Drawing .*OnClickButton .*BrushType = Erase", o.Replace("\n", " "));
				Assert.Contains("blockSizeType = TwoByTwo", o);
				Assert.Contains("_buttonDic.Count = 115", o);
				Assert.Contains("Content.childCount = 115", o);
				// 2500 is the content width after TwoByThree and 600 after Figure. Contains only
				// checks that both appear, not their order.
				Assert.Contains("sizeDelta = (2500.0, 60.0)", o);
				Assert.Contains("sizeDelta = (600.0, 60.0)", o);
				// The trailing comma means the key list goes on past these three.
				Assert.Contains("_buttonDic.Keys = Obstacle_Triangle, Obstacle_WallMove1, Obstacle_WallMove2,", o);
				Assert.Contains("Obstacle_WallMove1(Clone) = active", o);	// y = -6, not hidden in MapTool
				Assert.Contains("blockSizeType = Mega", o);
				Assert.Contains("_buttonDic.Keys = Mega_Stick_01, Mega_Stick_02, Mega_Square_01,", o);
				// The prefix includes the echoed "> show" line, so each check ties the Disable
				// state to the SetEnable call just before it.
				string disable = $"> show {Palette}/Disable\n{Palette}/Disable = ";
				Assert.Contains("SetEnable false\n" + disable + "active", o);
				Assert.Contains("SetEnable true\n" + disable + "inactive", o);
			}
		}
	}
}
