/*
 * Plays popup, option and reward screens through the Host and checks the raw transcript, in which
 * each command is echoed after "> " and followed by what it printed. Script prepends agreeing to
 * the tips so that a first start gets past AgreeScene, and Options loads MainScene and opens the
 * option screen. A second Run on the same host is a later start, which the tests use to check that
 * settings, coupon use and the reward date were kept.
 */
using Xunit;

namespace GlowBricks.Tests
{
	// Popups and the option screen, played through the host after agreeing to the tips.
	public class PopupTests
	{
		internal const string Options = "scene MainScene\nclick /MainScene/OptionButton OnClickButton";

		internal static string Script(string lines)
		{
			return "click /AgreeScene OnClick_Yes\n" + lines + "\n";
		}

		[Fact]
		public void PopupsOpenUnderTheCanvasAndLoadingHidesItself()
		{
			using (var host = new Host())
			{
				// ShowPopup for GameExit returns null while CreditPopup is open. Loading is still
				// up 5.8 s after ShowLoading and gone 0.3 s later.
				string output = host.Run(Script(@"scene MainScene
call Singleton<PopupManager>.Instance.ShowPopup CreditPopup
call Singleton<PopupManager>.Instance.IsOpenedPopup CreditPopup
call Singleton<PopupManager>.Instance.ShowPopup GameExit
click /MainScene/Canvas/CreditPopup OnClickClose
call Singleton<PopupManager>.Instance.IsOpenedPopup CreditPopup
call Singleton<PopupManager>.Instance.ShowLoading
wait 5.8
show /MainScene/Canvas/Loading(Clone)
wait 0.3
show /MainScene/Canvas/Loading(Clone)
click /MainScene/UrlBannerButton OnClickButton
wait 0.1
click /WebView HostSendMessage uniwebview://close"));
				Assert.Contains("IsOpenedPopup CreditPopup\n= True", output);
				Assert.Contains("ShowPopup:GameExit\n= null", output);
				Assert.Contains("IsOpenedPopup CreditPopup\n= False", output);
				// The echo of the next command right after "active" ties this check to the first
				// show, not the second.
				Assert.Contains("Loading(Clone) = active\n> wait 0.3", output);
				Assert.Contains("Loading(Clone) = missing", output);
				Assert.Contains("[webview] shown http://www.banner-host.example/Full_Banner.htm", output);
				// The close message sent to the web view reaches the banner, which reports itself
				// closed.
				Assert.Contains("OnReceivedMessage:close\nUrlBanner closed", output);
			}
		}

		// Escape closes the top popup; with none open (also after a scene change destroyed one) it goes by the scene.
		[Fact]
		public void EscapeClosesTheTopPopupElseGoesByScene()
		{
			using (var host = new Host())
			{
				// NoticePopup, opened last, is the one that Escape removes, and CreditPopup stays.
				string output = host.Run(Script(@"call Singleton<PopupManager>.Instance.Init
scene MainScene
call Singleton<PopupManager>.Instance.ShowPopup CreditPopup
call Singleton<PopupManager>.Instance.ShowPopup NoticePopup
key Escape
show /MainScene/Canvas/NoticePopup
show /MainScene/Canvas/CreditPopup
click /MainScene/OptionButton OnClickButton
key Escape
scene GameScene Normal
key Escape
scene BossStageScene BossA
key Escape
wait 0.1
key Escape"));
				Assert.Contains("NoticePopup = missing\n> show /MainScene/Canvas/CreditPopup\n/MainScene/Canvas/CreditPopup = active", output);
				// Each Escape with no popup prints the scene name twice before acting. OptionScene
				// and BossStageScene go back to MainScene, GameScene opens Pause, and MainScene
				// opens PowerMenu.
				Assert.Contains("> key Escape\nOptionScene\nOptionScene\n[scene] MainScene loaded", output);
				Assert.Contains("> key Escape\nGameScene\nGameScene\nShowPopup:Pause", output);
				Assert.Contains("> key Escape\nBossStageScene\nBossStageScene\n[scene] MainScene loaded", output);
				Assert.Contains("> key Escape\nMainScene\nMainScene\nShowPopup:PowerMenu", output);
			}
		}

		// Each state shows in its Text; mute, push, effect and the language are kept for the next start.
		[Fact]
		public void OptionStatesShowAndAreKept()
		{
			using (var host = new Host())
			{
				// Sound, push and effect are each toggled once. The language on tab 1 is declined
				// and the one on tab 3 is accepted.
				string first = host.Run(Script(Options + @"
show /OptionScene/Option/MuteState
click /OptionScene/Option OnClickSound
click /OptionScene/Option OnClickPush
click /OptionScene/Option OnClickEffect
click /OptionScene/Option OnClickTab 2
show /OptionScene/Option/Tab1
click /OptionScene/Option OnClickLanguage /OptionScene/Option/Tab2/1
click /OptionScene/Canvas/NoticePopup OnClickNo
click /OptionScene/Option OnClickLanguage /OptionScene/Option/Tab2/3
click /OptionScene/Canvas/NoticePopup OnClickYes
show /OptionScene/Option/Tab2/3 Image.color
show /OptionScene/Option/Tab2/2 Image.color
click /OptionScene/Option OnClickFacebook
show /OptionScene/Option/FacebookState
click /OptionScene/Option OnClickSaveAndLoad
click /OptionScene/Canvas/NoticePopup OnClickOK
show /OptionScene/Canvas/SaveLoadPopup/Account
show /OptionScene/Option/GoogleSignState
click /OptionScene/Canvas/SaveLoadPopup OnClickSave
click /OptionScene/Canvas/NoticePopup OnClickOK
call UserManager.Instance.AddDiamond 100
click /OptionScene/Option OnClickSaveAndLoad
click /OptionScene/Canvas/NoticePopup OnClickOK
click /OptionScene/Canvas/SaveLoadPopup OnClickLoad
show UserManager.Instance.Diamond
click /OptionScene/Option OnClickTutorial
show /OptionScene/Canvas/Tutorial(Clone)
click /OptionScene/Option OnClickBack"));
				Assert.Contains("MuteState = Sound ON", first);
				Assert.Contains("Tab1 = inactive", first);
				Assert.Contains("Notice: Change the language?", first);
				Assert.Contains("Tab2/3 Image.color = RGBA(1.000, 1.000, 1.000, 1.000)", first);	// the chosen one highlighted
				Assert.Contains("Tab2/2 Image.color = RGBA(0.700, 0.700, 0.700, 0.700)", first);
				Assert.Contains("FacebookState = Logout", first);
				Assert.Contains("Account = player@local", first);
				Assert.Contains("GoogleSignState = Sign out", first);
				// Loading after AddDiamond 100 restores the 50 that was saved before it.
				Assert.Contains("Notice: Load complete\n> show UserManager.Instance.Diamond\nUserManager.Instance.Diamond = 50", first);
				Assert.Contains("Tutorial(Clone) = active", first);
				Assert.Contains("[scene] MainScene loaded", first);

				// The second start has no agreement step. The toggles read OFF, and tab 3's
				// language reads back as JPN.
				string second = host.Run(Options + @"
show /OptionScene/Option/MuteState
show /OptionScene/Option/PushState
show /OptionScene/Option/EffectState
show TextManager.Instance.CurrentContryCode
");
				Assert.Contains("MuteState = Sound OFF", second);
				Assert.Contains("PushState = Push OFF", second);
				Assert.Contains("EffectState = Effect off", second);
				Assert.Contains("CurrentContryCode = JPN", second);
			}
		}

		// An empty field does nothing; a listed code (any case) rewards once; again, or in a later start, "already used".
		[Fact]
		public void CouponRewardsOnceOnly()
		{
			using (var host = new Host())
			{
				// {0} is the code typed, and each use ends by dismissing the notice.
				const string use = @"
click /OptionScene/Option OnClickCoupon
type /OptionScene/Canvas/CouponInputPopup/CouponInput {0}
click /OptionScene/Canvas/CouponInputPopup OnClickOK
click /OptionScene/Canvas/NoticePopup OnClickOK";
				// An empty code leaves the popup open, and Cancel closes it. GLOWCIRCLE takes the
				// diamonds from 50 to 70. GlowCircle, the same code in other case, and the
				// unlisted "nothing" leave the count at 70.
				string first = host.Run(Script(Options + @"
click /OptionScene/Option OnClickCoupon
click /OptionScene/Canvas/CouponInputPopup OnClickOK
show /OptionScene/Canvas/CouponInputPopup
click /OptionScene/Canvas/CouponInputPopup OnClickCancel
show /OptionScene/Canvas/CouponInputPopup" + string.Format(use, "GLOWCIRCLE") + @"
show UserManager.Instance.Diamond
show UserManager.Instance._defaultData.AcquiredStarCount
show UserManager.Instance._defaultData.AcquiredBadgeCount" + string.Format(use, "GlowCircle") + string.Format(use, "nothing") + @"
show UserManager.Instance.Diamond"));
				Assert.Contains("CouponInputPopup = active\n", first);
				Assert.Contains("CouponInputPopup = missing\n", first);
				Assert.Contains("Notice: Coupon applied. Your reward has been given!", first);
				Assert.Contains("AcquiredStarCount = 5\n", first);
				Assert.Contains("AcquiredBadgeCount = 5\n", first);
				Assert.Contains("Notice: This coupon has already been used.", first);
				Assert.Contains("Notice: This coupon code is not valid.", first);
				// The number of pieces after Split minus one counts the matches: exactly two shows
				// read 70, before and after the refused codes.
				Assert.Equal(2, first.Split("UserManager.Instance.Diamond = 70\n").Length - 1);

				// The lower-case form is still refused on a later start, so the use was saved.
				string second = host.Run(Options + string.Format(use, "glowcircle") + "\n");
				Assert.Contains("Notice: This coupon has already been used.", second);
			}
		}

		// Escape on MainScene asks to quit: No closes the question, Yes quits.
		[Fact]
		public void PowerMenuNoStaysYesQuits()
		{
			using (var host = new Host())
			{
				// After No closes the question, a second Escape opens it again for Yes.
				string output = host.Run(Script(@"scene MainScene
key Escape
show /MainScene/Canvas/PowerMenu/Message
click /MainScene/Canvas/PowerMenu OnClickNo
show /MainScene/Canvas/PowerMenu
key Escape
click /MainScene/Canvas/PowerMenu OnClickYes"));
				Assert.Contains("PowerMenu/Message = Quit the game?", output);
				Assert.Contains("PowerMenu = missing", output);
				Assert.EndsWith("OnClickYes\n[app] Quit\n", output);
			}
		}

		// A second start on the same day shows no reward: the back key still answers on MainScene.
		[Fact]
		public void BackKeyAnswersOnAStartWithoutReward()
		{
			using (var host = new Host())
			{
				// The first start shows the day's reward, so the second start on the same day must
				// not show it.
				host.Run(Script("wait 1"));
				string second = host.Run("wait 1\nkey Escape\nshow /MainScene/Canvas/PowerMenu\n");
				Assert.DoesNotContain("ShowPopup:DailyReward", second);
				Assert.Contains("PowerMenu = active", second);
			}
		}

		// Short of diamonds, the notice's Yes opens the diamond shop; the store refuses (nothing given) until the test pays.
		[Fact]
		public void DiamondShopFromLackOfDiamondsPaysOnlyWhenTheStorePays()
		{
			using (var host = new Host())
			{
				const string Shop = "/BossStageScene/Canvas/DiamondShopPopup";
				// Spending 40 of the starting 50 leaves 10, which is too few for the Boss D buy,
				// so its notice offers the shop. The first buy fails and gives nothing. With
				// Billing.Paid set, the 100 pack priced 1100 takes 10 to 110 and logs the
				// purchase.
				string output = host.Run(Script($@"scene BossStageScene BossD
call UserManager.Instance.UseDiamond 40
click /BossStageScene/Canvas/BossDBuyButton OnClick
click /BossStageScene/Canvas/NoticePopup OnClickYes
show {Shop}/Pack0/Text
click {Shop} OnClickBuy 0
show /BossStageScene/Canvas/NoticePopup/Message
click /BossStageScene/Canvas/NoticePopup OnClickOK
show UserManager.Instance.Diamond
call Billing.set_Paid true
click {Shop} OnClickBuy 0
show UserManager.Instance.Diamond
click {Shop} OnClickClose
show {Shop}"));
				Assert.Contains("Pack0/Text = 100 / 1100", output);
				Assert.Contains("NoticePopup/Message = The purchase was not completed.", output);
				Assert.Contains("Diamond = 10\n", output);
				Assert.Contains("[analytics] toast purchase: diamond_100 1100 KRW", output);
				Assert.Contains("Diamond = 110\n", output);
				Assert.Contains($"{Shop} = missing", output);
			}
		}

		// MainScene's option button opens OptionScene; its back button returns.
		[Fact]
		public void OptionButtonOpensOptionsAndBackReturns()
		{
			using (var host = new Host())
			{
				string output = host.Run(Script(Options + "\nshow /OptionScene/Option\nclick /OptionScene/Option OnClickBack\nshow /MainScene/OptionButton"));
				// The screen name is logged, then one line, then OptionScene loads.
				Assert.Matches(@"google view: 옵션\n.*\n\[scene\] OptionScene loaded", output);
				Assert.Contains("/OptionScene/Option = active", output);
				Assert.Contains("/MainScene/OptionButton = active", output);
			}
		}

		[Fact]
		public void CreditCloses()
		{
			using (var host = new Host())
			{
				string output = host.Run(Script(Options + @"
click /OptionScene/Option OnClickCredit
show /OptionScene/Canvas/CreditPopup
click /OptionScene/Canvas/CreditPopup OnClickClose
show /OptionScene/Canvas/CreditPopup"));
				Assert.Contains("CreditPopup = active", output);
				Assert.Contains("CreditPopup = missing", output);
			}
		}

		// The video tab's ad adds a view; each view reward is taken once; Back closes (to MainScene from LogoScene, staying on MainScene).
		[Fact]
		public void DailyRewardVideoViewsAndBack()
		{
			using (var host = new Host())
			{
				// The second week is marked over before the start, so day 7 shows its second-week
				// icon. Back on LogoScene's popup loads MainScene, while the popup opened from
				// MainScene's button closes in place. The ad tab hides the day grid. One video
				// makes view 1 claimable once and leaves 9 videos.
				string output = host.Run(Script(@"call Singleton<AdManager>.Instance.Init
call UserManager.Instance._defaultData.set_IsSecondWeekOver true
wait 1
click /LogoScene/Canvas/DailyReward OnClickBack
click /MainScene/DailyRewardButton OnClickButton
wait 0.3
show /MainScene/Canvas/DailyReward/DailyRewardGroup/Day1/Bg Image.color
show /MainScene/Canvas/DailyReward/DailyRewardGroup/Day1/Bg transform.localScale
show /MainScene/Canvas/DailyReward/DailyRewardGroup/Day2/Bg Image.color
show /MainScene/Canvas/DailyReward/DailyRewardGroup/Day7 Image.sprite
show /MainScene/Canvas/DailyReward/DailyAdRewardGroup/RemainTime
click /MainScene/Canvas/DailyReward OnDailyAdRewardBtn
show /MainScene/Canvas/DailyReward/DailyRewardGroup
click /MainScene/Canvas/DailyReward OnRewardVideoBtn
wait 0.2
show UserManager.Instance.IsRewardAdItem 1
click /MainScene/Canvas/DailyReward OnViewRewardBtn1
show UserManager.Instance.IsRewardAdItem 1
show Singleton<AdManager>.Instance.GetRewardVideoLeftCount
click /MainScene/Canvas/DailyReward OnClickBack
show /MainScene/Canvas/DailyReward"));
				// day 1 (today) lit and pulsing, day 2 not yet; the week-two icon after the first week
				Assert.Contains("Day1/Bg Image.color = RGBA(1.000, 1.000, 1.000, 1.000)", output);
				Assert.Contains("Day1/Bg transform.localScale = (1.1, 1.1, 1.1)", output);
				Assert.Contains("Day2/Bg Image.color = RGBA(0.300, 0.300, 0.300, 1.000)", output);
				Assert.Contains("Day7 Image.sprite = SecondWeekReward", output);
				// Only the hh:mm:ss form is checked, since the time left depends on the clock.
				Assert.Matches(@"RemainTime = \d\d:\d\d:\d\d\n", output);
				Assert.Contains("DailyRewardGroup = inactive", output);
				Assert.Contains("AddVideoViewData() Call", output);
				Assert.Contains("IsRewardAdItem 1 = True", output);
				Assert.Contains("IsRewardAdItem 1 = False", output);
				Assert.Contains("GetRewardVideoLeftCount = 9", output);
				Assert.Contains("OnClickBack\n[scene] MainScene loaded\n", output);	// from LogoScene to MainScene
				Assert.EndsWith("/MainScene/Canvas/DailyReward = missing\n", output);	// from MainScene it stays
			}
		}
	}
}
