/*
 * These tests check the consent scene. Its notice is printed in the language of the locale passed
 * as the second argument to Run. Yes leads on to LogoScene and is remembered by the same Host, so
 * the next run skips the question. No quits, and the question is asked again on the next run.
 */
using Xunit;

namespace GlowBricks.Tests
{
	public class AgreeSceneTests
	{
		[Fact]
		public void TipsInTheSystemLanguageThenYesIsKept()
		{
			using (var host = new Host())
			{
				string first = host.Run("click /AgreeScene OnClick_Yes\nwait 1\n", "ko_KR.UTF-8");
				Assert.Contains("[AgreeScene] 게임데이터를 저장하기 위해 사용 됩니다.", first);
				Assert.Contains("[scene] LogoScene loaded", first);

				string second = host.Run("", "C");
				Assert.DoesNotContain("[AgreeScene]", second);
				Assert.Contains("[scene] LogoScene loaded", second);
			}
		}

		[Fact]
		public void NoQuits()
		{
			using (var host = new Host())
			{
				string output = host.Run("click /AgreeScene OnClick_No\nshow UserManager.Instance.Diamond\n");
				Assert.Contains("[AgreeScene] Used to store game data.", output);
				Assert.Contains("[app] Quit", output);
				Assert.DoesNotContain("LogoScene", output);
				Assert.Contains("[AgreeScene] 它是用來存儲遊戲數據。", host.Run("", "zh_TW.UTF-8"));	// not agreed: asked again, in Traditional Chinese
			}
		}
	}
}
