using Xunit;

namespace GlowBricks.Tests
{
	// Popups and the option screen (issue 4, jobs 1-6), played through the host after agreeing to the tips.
	public class PopupTests
	{
		internal static string Script(params string[] lines)
		{
			return "click /AgreeScene OnClick_Yes\n" + string.Join("\n", lines) + "\n";
		}

		[Fact]
		public void PopupsOpenUnderTheCanvasAndLoadingHidesItself()
		{
			using (var host = new Host())
			{
				string output = host.Run(Script(
					"scene MainScene",
					"call Singleton<PopupManager>.Instance.ShowPopup CreditPopup",
					"call Singleton<PopupManager>.Instance.IsOpenedPopup CreditPopup",
					"call Singleton<PopupManager>.Instance.ShowPopup Pause",
					"click /MainScene/Canvas/CreditPopup OnClickClose",
					"call Singleton<PopupManager>.Instance.IsOpenedPopup CreditPopup",
					"call Singleton<PopupManager>.Instance.ShowLoading",
					"show /MainScene/Canvas/Loading(Clone)",
					"wait 5.8",
					"show /MainScene/Canvas/Loading(Clone)",
					"wait 0.3",
					"show /MainScene/Canvas/Loading(Clone)",
					"click /MainScene/Shop UrlBanner",
					"wait 0.1",
					"click /WebView HostSendMessage uniwebview://close"));
				Assert.Contains("= CreditPopup (UnityEngine.GameObject)\n> call Singleton<PopupManager>.Instance.IsOpenedPopup CreditPopup\n= True", output);
				Assert.Contains("ShowPopup:Pause\n= null", output);
				Assert.Contains("IsOpenedPopup CreditPopup\n= False", output);
				Assert.Contains("> wait 5.8\n> show /MainScene/Canvas/Loading(Clone)\n/MainScene/Canvas/Loading(Clone) = active", output);
				Assert.Contains("> wait 0.3\n> show /MainScene/Canvas/Loading(Clone)\n/MainScene/Canvas/Loading(Clone) = missing", output);
				Assert.Contains("[webview] shown http://www.banner-host.example/Full_Banner.htm", output);
				Assert.Contains("OnReceivedMessage:close\n[host] web view closed", output);
			}
		}

		// Escape closes the top popup; with none open (also after a scene change destroyed one) it goes by the scene.
		[Fact]
		public void EscapeClosesTheTopPopupElseGoesByScene()
		{
			using (var host = new Host())
			{
				string output = host.Run(Script(
					"call Singleton<PopupManager>.Instance.Init",
					"scene MainScene",
					"call Singleton<PopupManager>.Instance.ShowPopup CreditPopup",
					"call Singleton<PopupManager>.Instance.ShowPopup NoticePopup",
					"key Escape",
					"show /MainScene/Canvas/NoticePopup",
					"show /MainScene/Canvas/CreditPopup",
					"scene OptionScene",
					"key Escape",
					"scene GameScene Normal",
					"key Escape",
					"scene BossStageScene BossA",
					"key Escape",
					"wait 0.1",
					"key Escape"));
				Assert.Contains("/MainScene/Canvas/NoticePopup = missing\n> show /MainScene/Canvas/CreditPopup\n/MainScene/Canvas/CreditPopup = active", output);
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
				string first = host.Run(Script(
					"scene OptionScene",
					"show /OptionScene/Option/MuteState",
					"click /OptionScene/Option OnClickSound",
					"click /OptionScene/Option OnClickPush",
					"click /OptionScene/Option OnClickEffect",
					"click /OptionScene/Option OnClickTab 2",
					"show /OptionScene/Option/Tab1",
					"click /OptionScene/Option OnClickLanguage /OptionScene/Option/Tab2/1",
					"click /OptionScene/Canvas/NoticePopup OnClickNo",
					"click /OptionScene/Option OnClickLanguage /OptionScene/Option/Tab2/3",
					"click /OptionScene/Canvas/NoticePopup OnClickYes",
					"click /OptionScene/Option OnClickFacebook",
					"show /OptionScene/Option/FacebookState",
					"click /OptionScene/Option OnClickSaveAndLoad",
					"click /OptionScene/Canvas/NoticePopup OnClickOK",
					"show /OptionScene/Canvas/SaveLoadPopup/Account",
					"show /OptionScene/Option/GoogleSignState",
					"click /OptionScene/Canvas/SaveLoadPopup OnClickSave",
					"click /OptionScene/Canvas/NoticePopup OnClickOK",
					"call UserManager.Instance.AddDiamond 100",
					"click /OptionScene/Option OnClickSaveAndLoad",
					"click /OptionScene/Canvas/NoticePopup OnClickOK",
					"click /OptionScene/Canvas/SaveLoadPopup OnClickLoad",
					"show UserManager.Instance.Diamond",
					"click /OptionScene/Option OnClickTutorial",
					"show /OptionScene/Canvas/Tutorial(Clone)",
					"click /OptionScene/Option OnClickBack"));
				Assert.Contains("/OptionScene/Option/MuteState = Sound ON", first);
				Assert.Contains("/OptionScene/Option/Tab1 = inactive", first);
				Assert.Contains("Notice: Change the language?", first);
				Assert.Contains("OnClickLanguage:3 lan:JPN", first);
				Assert.Contains("/OptionScene/Option/FacebookState = Logout", first);
				Assert.Contains("/OptionScene/Canvas/SaveLoadPopup/Account = player@local", first);
				Assert.Contains("/OptionScene/Option/GoogleSignState = Sign out", first);
				Assert.Contains("Notice: Load complete\n> show UserManager.Instance.Diamond\nUserManager.Instance.Diamond = 50", first);
				Assert.Contains("/OptionScene/Canvas/Tutorial(Clone) = active", first);
				Assert.Contains("[scene] MainScene loaded", first);

				string second = host.Run(
					"scene OptionScene\nshow /OptionScene/Option/MuteState\nshow /OptionScene/Option/PushState\n" +
					"show /OptionScene/Option/EffectState\nshow TextManager.Instance.CurrentContryCode\n");
				Assert.Contains("/OptionScene/Option/MuteState = Sound OFF", second);
				Assert.Contains("/OptionScene/Option/PushState = Push OFF", second);
				Assert.Contains("/OptionScene/Option/EffectState = Effect off", second);
				Assert.Contains("CurrentContryCode = JPN", second);
			}
		}

		// An empty field does nothing; a listed code (any case) rewards once; again, or in a later start, "already used".
		[Fact]
		public void CouponRewardsOnceOnly()
		{
			using (var host = new Host())
			{
				const string use = "click /OptionScene/Option OnClickCoupon\ntype /OptionScene/Canvas/CouponInputPopup/CouponInput {0}\n" +
					"click /OptionScene/Canvas/CouponInputPopup OnClickOK\nshow /OptionScene/Canvas/NoticePopup/Message\nclick /OptionScene/Canvas/NoticePopup OnClickOK\n";
				string first = host.Run(Script(
					"scene OptionScene",
					"click /OptionScene/Option OnClickCoupon",
					"click /OptionScene/Canvas/CouponInputPopup OnClickOK",
					"show /OptionScene/Canvas/CouponInputPopup",
					"click /OptionScene/Canvas/CouponInputPopup OnClickCancel",
					"show /OptionScene/Canvas/CouponInputPopup",
					string.Format(use, "GLOWCIRCLE"),
					"show UserManager.Instance.Diamond",
					"show UserManager.Instance._defaultData.AcquiredStarCount",
					"show UserManager.Instance._defaultData.AcquiredBadgeCount",
					string.Format(use, "GlowCircle"),
					string.Format(use, "nothing"),
					"show UserManager.Instance.Diamond"));
				Assert.Contains("/OptionScene/Canvas/CouponInputPopup = active\n> click /OptionScene/Canvas/CouponInputPopup OnClickCancel", first);
				Assert.Contains("OnClickCancel\n> show /OptionScene/Canvas/CouponInputPopup\n/OptionScene/Canvas/CouponInputPopup = missing", first);
				Assert.Contains("Message = Coupon applied. Your reward has been given!", first);
				Assert.Contains("Diamond = 70\n", first);
				Assert.Contains("AcquiredStarCount = 5\n", first);
				Assert.Contains("AcquiredBadgeCount = 5\n", first);
				Assert.Contains("Message = This coupon has already been used.", first);
				Assert.Contains("Message = This coupon code is not valid.\n", first);
				Assert.EndsWith("UserManager.Instance.Diamond = 70\n", first);

				string second = host.Run("scene OptionScene\n" + string.Format(use, "glowcircle"));
				Assert.Contains("Message = This coupon has already been used.", second);
			}
		}

		[Fact]
		public void CreditCloses()
		{
			using (var host = new Host())
			{
				string output = host.Run(Script("scene OptionScene", "click /OptionScene/Option OnClickCredit",
					"show /OptionScene/Canvas/CreditPopup", "click /OptionScene/Canvas/CreditPopup OnClickClose", "show /OptionScene/Canvas/CreditPopup"));
				Assert.Contains("/OptionScene/Canvas/CreditPopup = active", output);
				Assert.Contains("/OptionScene/Canvas/CreditPopup = missing", output);
			}
		}

		// The video tab's ad adds a view; each view reward is taken once; Back closes (and stays when told to).
		[Fact]
		public void DailyRewardVideoViewsAndBack()
		{
			using (var host = new Host())
			{
				string output = host.Run(Script(
					"call Singleton<AdManager>.Instance.Init",
					"scene MainScene",
					"click /MainScene/Shop DailyReward stay",
					"show /MainScene/Canvas/DailyReward/DailyAdRewardGroup/RemainTime",
					"click /MainScene/Canvas/DailyReward OnDailyAdRewardBtn",
					"show /MainScene/Canvas/DailyReward/DailyRewardGroup",
					"click /MainScene/Canvas/DailyReward OnRewardVideoBtn",
					"wait 0.2",
					"show UserManager.Instance.IsRewardAdItem 1",
					"click /MainScene/Canvas/DailyReward OnViewRewardBtn1",
					"show UserManager.Instance.IsRewardAdItem 1",
					"show Singleton<AdManager>.Instance.GetRewardVideoLeftCount",
					"click /MainScene/Canvas/DailyReward OnClickBack",
					"show /MainScene/Canvas/DailyReward",
					"click /MainScene/Shop DailyReward main",
					"click /MainScene/Canvas/DailyReward OnClickBack"));
				Assert.Matches(@"RemainTime = \d\d:\d\d:\d\d\n", output);
				Assert.Contains("/MainScene/Canvas/DailyReward/DailyRewardGroup = inactive", output);
				Assert.Contains("AddVideoViewData() Call", output);
				Assert.Contains("IsRewardAdItem 1 = True\n> click /MainScene/Canvas/DailyReward OnViewRewardBtn1\n> show UserManager.Instance.IsRewardAdItem 1\nUserManager.Instance.IsRewardAdItem 1 = False", output);
				Assert.Contains("GetRewardVideoLeftCount = 9", output);
				Assert.Contains("/MainScene/Canvas/DailyReward = missing\n> click", output);
				Assert.EndsWith("OnClickBack\n[scene] MainScene loaded\n", output);
			}
		}
	}
}
