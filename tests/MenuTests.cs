/*
 * Exercises the main screen's popups, the shop, sound, ads, analytics and social calls. Each test
 * wraps its script with PopupTests.Script, runs it in a fresh Host and searches the combined
 * output. Most checks look for a "path = value" line or a bracketed log line. Count is used where
 * the number of events matters. One test runs twice on the same host, so the second process reads
 * the save folder written by the first.
 */
using Xunit;

namespace GlowBricks.Tests
{
	// The buy popup, the main screen, sound, ads, analytics and social.
	public class MenuTests
	{
		/// <summary>
		/// Splitting on the text gives one more piece than there are non-overlapping matches. For
		/// example, "a x b x" split on "x" gives three pieces, so the count is 2.
		/// </summary>
		static int Count(string output, string text)
		{
			return output.Split(text).Length - 1;
		}

		// Plus and minus change count and price, never below one; Buy pays, grants, refreshes the diamonds and closes.
		[Fact]
		public void BuyItemCountNeverBelowOne()
		{
			using (var host = new Host())
			{
				// Minus at count 1 must leave it at 1 with price 3. Two Plus clicks then give
				// count 3 and price 9, which is 3 per item.
				string output = host.Run(PopupTests.Script(@"scene MainScene
click /MainScene/ItemShopButton OnClickButton
click /MainScene/Canvas/ItemShopPopup/Items/ItemD OnClickButton
show /MainScene/Canvas/BuyPopup/Name
click /MainScene/Canvas/BuyPopup OnClickMinus
show /MainScene/Canvas/BuyPopup/Count
show /MainScene/Canvas/BuyPopup/Price
click /MainScene/Canvas/BuyPopup OnClickPlus
click /MainScene/Canvas/BuyPopup OnClickPlus
show /MainScene/Canvas/BuyPopup/Count
show /MainScene/Canvas/BuyPopup/Price
click /MainScene/Canvas/BuyPopup OnClickBuy
show /MainScene/MainSceneUI/Diamond
show UserManager.Instance.GetItemCount ItemD
show /MainScene/Canvas/BuyPopup"));
				Assert.Contains("Name = Scatter", output);
				// The trailing "\n" pins the exact value, so "x 1" cannot match a longer count
				// such as "x 10".
				Assert.Contains("Count = x 1\n", output);
				Assert.Contains("Price = 3\n", output);
				Assert.Contains("Count = x 3\n", output);
				Assert.Contains("Price = 9\n", output);
				// 41 is 9 below 50. The video test's 60 after +10 and the ball test's 40 fit the
				// same starting balance of 50.
				Assert.Contains("MainSceneUI/Diamond = 41", output);
				Assert.Contains("GetItemCount ItemD = 3", output);
				// "missing" means the popup object no longer exists: Buy closed it.
				Assert.Contains("BuyPopup = missing", output);
			}
		}

		// Too few diamonds: Yes opens the diamond shop; too few badges or stars: a notice; enough badges buy and select the ball.
		[Fact]
		public void BuyChecksTheCurrency()
		{
			using (var host = new Host())
			{
				// Character_012 fails on diamonds, Character_010 on stars and Character_009 on
				// badges. After AddBadge 12, Character_009 is bought and selected. ItemPack1 is
				// then bought and grants Character_011.
				string output = host.Run(PopupTests.Script(@"scene MainScene
click /MainScene/ItemShopButton OnClickButton
click /MainScene/Canvas/ItemShopPopup/Balls/Character_012 OnClickButton
click /MainScene/Canvas/BuyPopup OnClickBuy
click /MainScene/Canvas/NoticePopup OnClickYes
click /MainScene/Canvas/BuyPopup OnClickClose
click /MainScene/Canvas/ItemShopPopup/Balls/Character_010 OnClickButton
click /MainScene/Canvas/BuyPopup OnClickBuy
click /MainScene/Canvas/NoticePopup OnClickOK
click /MainScene/Canvas/BuyPopup OnClickClose
click /MainScene/Canvas/ItemShopPopup/Balls/Character_009 OnClickButton
show /MainScene/Canvas/BuyPopup/Badge
click /MainScene/Canvas/BuyPopup OnClickBuy
click /MainScene/Canvas/NoticePopup OnClickOK
call UserManager.Instance.AddBadge 12
click /MainScene/Canvas/BuyPopup OnClickBuy
show UserManager.Instance.CurrentBallID
call UserManager.Instance.CheckBadge 3
click /MainScene/Canvas/ItemShopPopup/SpecialItems/ItemPack1 OnClickButton
click /MainScene/Canvas/BuyPopup OnClickBuy
show UserManager.Instance.HasBall Character_011
show UserManager.Instance.Diamond"));
				Assert.Contains("Notice: You don't have enough diamonds. Go to the diamond shop?", output);
				// The diamond-shop popup must be the very next output after the Yes click's echo.
				Assert.Contains("OnClickYes\nShowPopup:DiamondShopPopup", output);
				Assert.Contains("Notice: You don't have enough stars.", output);
				Assert.Contains("Badge = active", output);
				Assert.Contains("Notice: You don't have enough badges.", output);
				Assert.Contains("CurrentBallID = Character_009", output);
				// The echoed call is followed by its result line. After the badge purchase, a
				// check for 3 badges no longer passes.
				Assert.Contains("CheckBadge 3\n= False", output);
				Assert.Contains("HasBall Character_011 = True", output);
				Assert.Contains("Diamond = 20", output);
			}
		}

		// The video button: reward popup, the rewarded video (ad stand-in), +10 diamonds, then the cool-down as mm:ss.
		[Fact]
		public void BuyVideoGivesTenDiamondsThenCoolsDown()
		{
			using (var host = new Host())
			{
				// AdManager is initialised before the scene so the video button can play. Wait 0.2
				// lets the reward land before the diamonds are read. Wait 2 gives the cool-down
				// label time to be shown.
				string output = host.Run(PopupTests.Script(@"call Singleton<AdManager>.Instance.Init
scene MainScene
click /MainScene/ItemShopButton OnClickButton
click /MainScene/Canvas/ItemShopPopup/Items/ItemRandomBox OnClickButton
show /MainScene/Canvas/BuyPopup/CountController
click /MainScene/Canvas/BuyPopup OnClickVideoReward
click /MainScene/Canvas/RewardPopup OnClickYes
wait 0.2
show /MainScene/MainSceneUI/Diamond
show /MainScene/Canvas/BuyPopup/VideoButton/RewardInfo
wait 2
show /MainScene/Canvas/BuyPopup/VideoButton/RewardCheckTime
click /MainScene/Canvas/BuyPopup OnClickVideoReward
show /MainScene/Canvas/RewardPopup"));
				Assert.Contains("CountController = inactive", output);
				Assert.Contains("[ads] rewarded video watched", output);
				Assert.Contains("MainSceneUI/Diamond = 60", output);
				Assert.Contains("RewardInfo = inactive", output);
				// The label must read 04 minutes. The seconds are left free because the real clock
				// keeps running during the test.
				Assert.Matches(@"RewardCheckTime = 04:\d\d\n", output);	// the 5-minute cool-down, on the real clock
				Assert.Contains("RewardPopup = missing", output);
			}
		}

		// The best Normal score; the first click shows the tutorial, later ones load GameScene with an interstitial every 4th play.
		[Fact]
		public void NormalModeButtonTutorialThenPlaysWithAnAdEveryFourth()
		{
			using (var host = new Host())
			{
				// Each repetition reloads MainScene and clicks Normal again. With the tutorial
				// click before them, Normal is clicked six times in all, while five GameScene
				// loads and a click count of 5 are expected.
				string play = "\nscene MainScene\nclick /MainScene/NormalModeButton OnClickButton\nwait 0.1";
				string output = host.Run(PopupTests.Script(@"call Singleton<AdManager>.Instance.Init
scene MainScene
show /MainScene/NormalModeButton/BestScore
click /MainScene/NormalModeButton OnClickButton
show /MainScene/Canvas/Tutorial(Clone)" + play + play + play + play + play + @"
show TempDataManager.Instance.GetData Mode
show Singleton<JYSaveFile>.Instance.GamePlayClickCount"));
				Assert.Contains("BestScore = 1", output);
				Assert.Contains("Tutorial(Clone) = active", output);
				// Contains cannot tell one event from several, so Count checks the exact number of
				// scene loads and interstitials.
				Assert.Equal(5, Count(output, "[scene] GameScene loaded"));
				Assert.Equal(2, Count(output, "[ads] interstitial closed"));
				Assert.Contains("GetData Mode = Normal", output);
				Assert.Contains("GamePlayClickCount = 5", output);
			}
		}

		// The shop button lists the balls; one bought through BuyPopup is paid, selected and marked owned in the list.
		[Fact]
		public void ShopSellsABall()
		{
			using (var host = new Host())
			{
				// The row for one ball in the shop list. Its Owned child must turn from inactive
				// to active once it is bought.
				const string Ball = "/MainScene/Canvas/ItemShopPopup/Balls/Character_001";
				string output = host.Run(PopupTests.Script($@"scene MainScene
click /MainScene/ItemShopButton OnClickButton
show {Ball}/Name
show {Ball}/Owned
click {Ball} OnClickButton
click /MainScene/Canvas/BuyPopup OnClickBuy
show {Ball}/Owned
show /MainScene/MainSceneUI/Diamond
show UserManager.Instance.CurrentBallID"));
				Assert.Contains("Character_001/Name = Glow Ball", output);
				Assert.Contains("Character_001/Owned = inactive", output);
				Assert.Contains("Character_001/Owned = active", output);
				Assert.Contains("MainSceneUI/Diamond = 40", output);
				Assert.Contains("CurrentBallID = Character_001", output);
			}
		}

		// The Item mode button plays Item mode: its score panel and the item bar.
		[Fact]
		public void ItemModeButtonPlaysItemMode()
		{
			using (var host = new Host())
			{
				string output = host.Run(PopupTests.Script(@"scene MainScene
click /MainScene/ItemModeButton OnClickButton
wait 1
show /GameScene/Canvas/UI/BallCount
show /GameScene/Canvas/UI/ItemBar
show /GameScene/Canvas/UI/ItemMode"));
				// The analytics view for Item play must come immediately before the scene load.
				Assert.Contains("google view: 게임 플레이(아이템)\n[scene] GameScene loaded", output);
				Assert.Contains("BallCount = x1", output);
				Assert.Contains("ItemBar = active", output);
				Assert.Contains("ItemMode = active", output);
			}
		}

		// Closing the first tutorial goes on into Normal play (no item bar); opened from the options, it only closes.
		[Fact]
		public void TutorialClosesIntoTheGame()
		{
			using (var host = new Host())
			{
				// The first part starts from the Normal button's tutorial. After MainScene is
				// reloaded, the same tutorial is opened from the options.
				string output = host.Run(PopupTests.Script(@"scene MainScene
click /MainScene/NormalModeButton OnClickButton
click /MainScene/Canvas/Tutorial(Clone) OnClickClose
wait 1
show /GameScene/Canvas/UI/BallCount
show /GameScene/Canvas/UI/ItemBar
scene MainScene
click /MainScene/OptionButton OnClickButton
click /OptionScene/Option OnClickTutorial
click /OptionScene/Canvas/Tutorial(Clone) OnClickClose
wait 1
show /OptionScene/Canvas/Tutorial(Clone)"));
				Assert.Contains("BallCount = x1", output);
				Assert.Contains("ItemBar = inactive", output);
				Assert.Contains("Tutorial(Clone) = missing", output);
				// Only one GameScene load means closing the tutorial opened from the options did
				// not start a game.
				Assert.Equal(1, Count(output, "[scene] GameScene loaded"));
			}
		}

		// At most 23 sources at once unless forced, back to the pool when the clip ends; mute stops BGM and effects.
		[Fact]
		public void SoundPoolLimitAndMute()
		{
			using (var host = new Host())
			{
				// 30 effect calls go in at once to reach the pool limit. PlayVoice then adds one
				// more source, and the wait lets every clip end. While muted, a forced effect
				// leaves the pool empty.
				string output = host.Run(PopupTests.Script("scene MainScene\n" +
					string.Concat(System.Linq.Enumerable.Repeat("call Singleton<SoundManager>.Instance.PlayFX FX_Coll_Brick\n", 30)) + @"
show Singleton<SoundManager>.Instance._spawnPool.Count
call Singleton<SoundManager>.Instance.PlayVoice VOICE_GameStart
show Singleton<SoundManager>.Instance._spawnPool.Count
wait 1.5
show Singleton<SoundManager>.Instance._spawnPool.Count
call Singleton<SoundManager>.Instance.PlayBGM BGM_Danger
call Singleton<SoundManager>.Instance.SetMute true
show Singleton<SoundManager>.Instance.BGMSource.isPlaying
call Singleton<SoundManager>.Instance.PlayFX FX_Coll_Brick true
show Singleton<SoundManager>.Instance._spawnPool.Count
call Singleton<SoundManager>.Instance.SetMute false
show Singleton<SoundManager>.Instance.BGMSource.isPlaying"));
				// The trailing "\n" keeps 23 from matching 230 or a longer number.
				Assert.Contains("Count = 23\n", output);
				Assert.Contains("Count = 24\n", output);
				// Two zero counts are expected: one after the clips end and one after the forced
				// effect while muted.
				Assert.Equal(2, Count(output, "Count = 0\n"));
				Assert.Contains("isPlaying = False", output);
				Assert.Contains("isPlaying = True", output);
			}
		}

		// Banners move by re-creating; the interstitial shows loading until it closes; view count and videos left are kept.
		[Fact]
		public void AdsBannersInterstitialAndKeptCounts()
		{
			using (var host = new Host())
			{
				// The banner calls come before any scene loads. The interstitial and the daily
				// reward video are then tried in MainScene, after the view count is set to 3.
				string first = host.Run(PopupTests.Script(@"call Singleton<AdManager>.Instance.Init
call Singleton<AdManager>.Instance.CreateBanner LowerCenter
call Singleton<AdManager>.Instance.MoveLower
call Singleton<AdManager>.Instance.MoveUpper
call Singleton<AdManager>.Instance.HideBanner
call Singleton<AdManager>.Instance.ShowBanner
scene MainScene
call Singleton<AdManager>.Instance.Show_Interstitial_Ad
show /MainScene/Canvas/Loading(Clone)
wait 0.1
show /MainScene/Canvas/Loading(Clone)
call Singleton<AdManager>.Instance.SetViewCount 3
click /MainScene/DailyRewardButton OnClickButton
click /MainScene/Canvas/DailyReward OnRewardVideoBtn
wait 0.2
click /MainScene/Canvas/DailyReward OnRewardVideoBtn"));
				// Init must log only once in this run.
				Assert.Equal(1, Count(first, "[ads] init"));
				// Nothing may be logged between the first banner and the next echoed command, so
				// MoveLower on a banner already at the bottom does nothing.
				Assert.Contains("banner 1 shown (BANNER, LowerCenter)\n> call Singleton<AdManager>.Instance.MoveLower\n> call", first);
				// MoveUpper destroys banner 1 and shows banner 2 at UpperCenter.
				Assert.Contains("[ads] banner 1 destroyed\n[ads] banner 2 shown (BANNER, UpperCenter)", first);
				Assert.Contains("[ads] banner 2 hidden", first);
				Assert.Contains("[ads] banner 2 shown\n", first);
				// Loading shows until the interstitial closes within the 0.1 s wait, and then it
				// is gone.
				Assert.Contains("Loading(Clone) = active\n> wait 0.1\n[ads] interstitial closed", first);
				Assert.Contains("Loading(Clone) = missing", first);
				Assert.Contains("RewardVideo opened: RewardVideoItem left 10", first);
				// The run must end on the lines printed by the second reward-video click.
				Assert.EndsWith("보상\nShowRewardedVideoAd 1\n", first);

				// The same host means the same save folder, but in a new process with fresh
				// singletons. The counts read here must come back from the save written by the
				// first run.
				string second = host.Run(@"call Singleton<AdManager>.Instance.Init
wait 0.1
call Singleton<AdManager>.Instance.SetRewardVideo Item
show Singleton<AdManager>.Instance.GetRewardVideoLeftCount
show Singleton<AdManager>.Instance.IsShowRewardedVideoAd
");
				Assert.Contains("rewardViewCount: 3", second);
				Assert.Contains("GetRewardVideoLeftCount = 9", second);
				Assert.Contains("IsShowRewardedVideoAd = False", second);
			}
		}

		// Events carry the current scene's name (the Normal play scene's too); Init (by LogoScene) and Purchase reach every stand-in.
		[Fact]
		public void AnalyticsNamesTheScene()
		{
			using (var host = new Host())
			{
				// Init gets "user1" and 2. The Normal play scene is loaded before the event and
				// the purchase are sent.
				string output = host.Run(PopupTests.Script(@"call AnalyticsManager.Instance.Init user1 2
call AnalyticsManager.Instance.SendView Main
scene GameScene Normal
call AnalyticsManager.Instance.SendEvent Act Lbl
call AnalyticsManager.Instance.Purchase diamond_100 1100"));
				// The back-reference "\1" requires the user id printed by Init to be the one set
				// as the user property. The next assert shows that this id is not the "user1"
				// argument.
				Assert.Matches(@"Analytics Init:(\w+)\n\[analytics\] firebase user property User = \1\n\[analytics\] toast init: version 1\n", output);
				Assert.DoesNotContain("Analytics Init:user1", output);
				Assert.Contains("[analytics] google view: Main", output);
				// The category is the Normal play scene's name, taken from the scene loaded before
				// the event.
				Assert.Contains("[analytics] firebase Event {\"Category\":\"게임 플레이(노멀)\",\"Action\":\"Act\"", output);
				Assert.Contains("[analytics] toast event: 게임 플레이(노멀) / Act / Lbl", output);
				Assert.Contains("[analytics] toast purchase: diamond_100 1100 KRW", output);
				Assert.Contains("[analytics] google event: 게임 플레이(노멀) / 다이아몬드 구매 / diamond_100", output);
			}
		}

		// Facebook init, login and logout; the screenshot share gives +5 diamonds once; the share intent.
		[Fact]
		public void SocialLoginAndShareRewardOnce()
		{
			using (var host = new Host())
			{
				// The screenshot share runs twice but must pay only once: two shares with an
				// image, and 55 diamonds, which is 50 + 5.
				string output = host.Run(PopupTests.Script(@"scene MainScene
call Singleton<SNSManager>.Instance.Init
call Singleton<SNSManager>.Instance.LoginFacebook
show Singleton<SNSManager>.Instance.IsFacebookLogin
call Singleton<SNSManager>.Instance.LogoutFacebook
show Singleton<SNSManager>.Instance.IsFacebookLogin
call Singleton<SNSManager>.Instance.ShareScreehshot
wait 0.1
call Singleton<SNSManager>.Instance.ShareScreehshot
wait 0.1
show /MainScene/MainSceneUI/Diamond
call Singleton<SNSManager>.Instance.Share
wait 0.2"));
				Assert.Contains("[facebook] init", output);
				Assert.Contains("IsFacebookLogin = True", output);
				Assert.Contains("IsFacebookLogin = False", output);
				Assert.Equal(2, Count(output, "[share] Share: GlowBricks with image (whatsapp)"));
				Assert.Contains("MainSceneUI/Diamond = 55", output);
				Assert.Contains("[share] Share: GlowBricks (whatsapp)", output);
			}
		}
	}
}
