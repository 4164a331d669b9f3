/*
 * Drives the game's player data through a Host, one script per start. Each Run sends lines such as
 * call, show, click, scene and wait, and returns a transcript in which every command is echoed
 * after "> " with its results below it. Play sends a script with its expected values cut off, then
 * pairs each echoed step with its line, so a test reads as pairs of action and result. Persistence
 * is tested by playing a second script on the same host, which is a new start that must read back
 * what the first saved; DataDir is inspected where the file format matters.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace GlowBricks.Tests
{
	// Player data, catalogs and texts, through the host's call/show verbs.
	public class PlayerDataTests
	{
		/// <summary>
		/// Prefix for members of UserManager.Instance, so scripts can read {U}AddDiamond and the
		/// like.
		/// </summary>
		const string U = "UserManager.Instance.";

		// Runs the script; a line "ACTION => VALUE" must print VALUE as its result ("= VALUE" or "EXPR = VALUE").
		static string Play(Host host, string script, string lang = "C")
		{
			// Trimming and dropping blank lines lets the indented verbatim strings be used as they
			// stand, and keeps one entry in lines per command sent.
			string[] lines = script.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
			// Only the part before " => " is sent; the expected value stays in lines for the
			// checks below.
			string output = host.Run(string.Join("\n", lines.Select(l => l.Split(" => ")[0])) + "\n", lang);
			// The leading newline lets the first echo split like the rest, and Skip(1) drops
			// whatever the start prints before it. For example, "> a\n= 1\n> b\n" gives the steps
			// "a\n= 1" and "b\n".
			string[] steps = ("\n" + output).Split("\n> ").Skip(1).ToArray();
			// Each sent line must be echoed exactly once, so that steps[i] belongs to lines[i].
			Assert.Equal(lines.Length, steps.Length);
			for (int i = 0; i < lines.Length; i++) {
				string[] parts = lines[i].Split(" => ");
				string[] shown = steps[i].Split('\n');
				// A line with an expectation passes if any printed line of its step is "= VALUE",
				// a call's result, or ends with " = VALUE", as show prints "EXPR = VALUE". The
				// failure message carries the whole step.
				Assert.True(parts.Length == 1 || shown.Any(s => s == "= " + parts[1] || s.EndsWith(" = " + parts[1])), lines[i] + " printed:\n" + steps[i]);
				// Lines without an expectation must still not report an error.
				Assert.DoesNotContain("! error", steps[i]);
			}
			return output;
		}

		[Fact]
		public void SavedFilesAreEncryptedAndReadBackOrCopiedByGetSaveData()
		{
			// AddDiamond 15 on the starting 50 gives the 65 read back later. The result of
			// GetSaveData, the last "= " line, copies the state into a second, fresh host.
			using (var host = new Host())
			using (var fresh = new Host()) {
				string output = Play(host, $@"call {U}AddDiamond 15
					call {U}AddCharacter Character_007 => True
					call {U}ClearBoss 2001 30 2 400
					call {U}set_NormalModeBestTurn 42
					call {U}SaveData
					call {U}GetSaveData");
				// Each saved file is base64 text, and its decoded bytes must not contain a field
				// name in plain form.
				foreach (string name in new[] { "data_e", "data_score_e", "data_boss_e" }) {
					string text = File.ReadAllText(Path.Combine(host.DataDir, name));
					Assert.DoesNotContain("Diamond", Encoding.Latin1.GetString(Convert.FromBase64String(text)));
				}
				string again = $@"show {U}Diamond => 65
					call {U}HasBall Character_007 => True
					call {U}GetBossClearShotCount 2001 => 2
					show {U}NormalModeBestTurn => 42";
				Play(host, again);
				// [2..] strips the "= " prefix from the printed save string.
				string save = output.Split('\n').Last(l => l.StartsWith("= "))[2..];
				// The fresh host first shows the first-run 50, so the later 65 can only come from
				// OverwriteData.
				Play(fresh, $"show {U}Diamond => 50\ncall {U}OverwriteData {save}");
				Play(fresh, again);
			}
		}

		// Each part saves what it gives and takes; the next start reads it back.
		[Fact]
		public void PurchaseCouponAndBossDBuyKeptAfterARestart()
		{
			using (var host = new Host()) {
				// Item opens the item-mode game scene and waits for it; Slot1 is the first slot of
				// its item bar.
				const string Item = "scene GameScene Item\nwait 1\n", Slot1 = "/GameScene/Canvas/UI/ItemBar/Slot1";
				Play(host, @"click /AgreeScene OnClick_Yes
					wait 1
					scene BossStageScene BossD
					click /BossStageScene/Canvas/BossDBuyButton OnClick
					click /BossStageScene/Canvas/NoticePopup OnClickYes
					scene MainScene
					click /MainScene/OptionButton OnClickButton
					click /OptionScene/Option OnClickCoupon
					type /OptionScene/Canvas/CouponInputPopup/CouponInput GalaxyRush
					click /OptionScene/Canvas/CouponInputPopup OnClickOK");
				// Second start: the coupon's stars and badges are read back. Plus before Buy makes
				// the purchase two items.
				Play(host, $@"wait 1
					show /MainScene/MainSceneUI/Diamond => 50
					show {U}_defaultData.AcquiredStarCount => 5
					show {U}_defaultData.AcquiredBadgeCount => 5
					click /MainScene/BossModeButton OnClickButton
					wait 1
					click /BossStageScene/Canvas/Tabs/BossD OnClickButton
					show /BossStageScene/Canvas/Map/Content/Stage4004/Stars/Star1 => active
					{Item}click {Slot1} OnClickButton
					click /GameScene/Canvas/BuyPopup OnClickPlus
					click /GameScene/Canvas/BuyPopup OnClickBuy");
				// Third start: the two items cost 8 of the 50 diamonds, and the slot shows both.
				Play(host, $"wait 1\nshow /MainScene/MainSceneUI/Diamond => 42\n{Item}show {Slot1}/Count => 2");
			}
		}

		// Clearing D-21 (played before: a game over records it) unlocks the Boss D stages; the next start keeps them.
		[Fact]
		public void BossDUnlockedByD21KeptAfterARestart()
		{
			using (var host = new Host()) {
				// The first ClearBoss, with zero time and shots, is the game over named above; the
				// second is the clear.
				Play(host, $"click /AgreeScene OnClick_Yes\nwait 1\ncall {U}ClearBoss 4021 0 0 100\ncall {U}ClearBoss 4021 60 5 900");
				Play(host, @"wait 1
					click /MainScene/BossModeButton OnClickButton
					wait 1
					click /BossStageScene/Canvas/Tabs/BossD OnClickButton
					show /BossStageScene/Canvas/BossDBuyButton => inactive");
			}
		}

		// Dates written under one language are read back under another.
		[Fact]
		public void DailyRewardDateReadBackAfterTheLanguageChanges()
		{
			using (var host = new Host()) {
				// one reward video watched on the first start is still counted under the Thai (Buddhist year) calendar
				Play(host, "click /AgreeScene OnClick_Yes\nwait 1\nshow /LogoScene/Canvas/DailyReward => active\nclick /LogoScene/Canvas/DailyReward OnRewardVideoBtn\nwait 0.2", "ko_KR.UTF-8");
				// Under the Thai locale the day count stays 1 and the popup isn't shown again. A
				// left count of 9 shows that the view written under the Korean locale was read
				// back.
				Play(host, $"wait 1\nshow /MainScene/NormalModeButton => active\nshow /MainScene/Canvas/DailyReward => missing\ncall {U}GetPlayDay => 1\nclick /MainScene/DailyRewardButton OnClickButton\nshow Singleton<AdManager>.Instance.GetRewardVideoLeftCount => 9", "th_TH.UTF-8");
			}
		}

		[Fact]
		public void RemoveDataAndADamagedFileGiveTheFirstRunState()
		{
			using (var host = new Host()) {
				// The values of a first run: 50 diamonds, the first ball, items A to D selected,
				// 17 stages held and a best turn of 1.
				string first = $@"show {U}Diamond => 50
					show {U}CurrentBallID => Character_000
					show {U}_defaultData.SelectedItem => ItemA, ItemB, ItemC, ItemD
					show {U}_defaultData.haveStageList.Count => 17
					show {U}NormalModeBestTurn => 1";
				// After saving changed values, RemoveData must restore every value above in the
				// same start and delete the main file.
				Play(host, $"call {U}AddDiamond 5\ncall {U}set_NormalModeBestTurn 9\ncall {U}SaveData\ncall {U}RemoveData\n" + first);
				Assert.False(File.Exists(Path.Combine(host.DataDir, "data_e")));
				Play(host, $"call {U}AddDiamond 5\ncall {U}SaveData");
				File.WriteAllText(Path.Combine(host.DataDir, "data_e"), "damaged");
				// A file that isn't valid base64 gives a FormatException in the output yet no "!
				// error" step, and the first-run values instead of the saved 55 diamonds.
				Assert.Contains("FormatException", Play(host, first));
			}
		}

		[Fact]
		public void DiamondsStarsAndBadgesAreSpentOnlyWhenHeld()
		{
			// Diamonds go 50 + 20 = 70, then 30 are spent, leaving 40. A request for 41 is refused
			// and takes nothing, and CheckDiamond allows exactly the amount held. The clears give
			// 12 stars and 6 badges, so UpdateBossScore alone adds none. AddStar and AddBadge
			// raise these to 15 and 8, and all of them are then spent.
			using (var host = new Host()) {
				// A-1..A-4 (Turn 13..16) in 1, 2, 3 and 9 shots: badges 3+2+1+0, stars 3+3+3+2; B-1 (Turn 14) in 11 shots: 1 star.
				Play(host, $@"call {U}AddDiamond 20
					call {U}UseDiamond 30 => True
					call {U}UseDiamond 41 => False
					show {U}Diamond => 40
					call {U}CheckDiamond 40 => True
					call {U}CheckDiamond 41 => False
					call {U}ClearBoss 1001 10 1 100
					call {U}ClearBoss 1002 10 2 100
					call {U}ClearBoss 1003 10 3 100
					call {U}ClearBoss 1004 10 9 100
					call {U}ClearBoss 2001 10 11 100
					call {U}UpdateBossScore 2002 100
					call {U}CheckBadge 6 => True
					call {U}CheckBadge 7 => False
					call {U}CheckStar 12 => True
					call {U}CheckStar 13 => False
					call {U}AddStar 3
					call {U}AddBadge 2
					call {U}UseStar 16 => False
					call {U}UseStar 15 => True
					call {U}UseBadge 8 => True
					call {U}SaveData");
				Play(host, $@"show {U}Diamond => 40
					call {U}CheckStar 0 => True
					call {U}CheckStar 1 => False
					call {U}CheckBadge 1 => False
					call {U}UseBadge 1 => False");
			}
		}

		[Fact]
		public void ItemsBallsAndSpecialItems()
		{
			using (var host = new Host()) {
				// AddItem Diamond adds to the diamond count, 50 + 7 = 57. Using ItemE three times
				// with two held leaves 0. Selecting ItemE with four selected drops the first one,
				// ItemA; selecting ItemC again changes nothing. SelectSpecialItem without a flag
				// toggles Guide, while the true flag keeps it selected.
				Play(host, $@"call {U}AddItem Diamond 7
					show {U}Diamond => 57
					call {U}AddItem ItemE 2
					call {U}UseItem ItemE
					call {U}UseItem ItemE
					call {U}UseItem ItemE
					call {U}GetItemCount ItemE => 0
					call {U}AddItem ItemB 3 true
					show {U}NewItemGot => True
					call {U}SelectItem ItemE
					call {U}SelectItem ItemC
					show {U}_defaultData.SelectedItem => ItemB, ItemC, ItemD, ItemE
					call {U}SelectBall Character_005 => False
					call {U}AddCharacter Character_005 => True
					call {U}AddCharacter Character_005 => False
					call {U}SelectBall Character_005 => True
					call {U}AddSpecialItem Guide
					call {U}SelectSpecialItem Wall => False
					call {U}SelectSpecialItem Guide => True
					call {U}SelectSpecialItem Guide true => True
					call {U}IsSelectedSpecialItem Guide => True
					call {U}SelectSpecialItem Guide => False
					call {U}IsSelectedSpecialItem Guide => False
					call {U}ConfirmItemModeFirstPlay
					call {U}ConfirmNewItem
					call {U}SaveData");
				Play(host, $@"call {U}GetItemCount ItemB => 3
					show {U}NewItemGot => False
					show {U}IsPlayItemMode => True
					show {U}CurrentBallID => Character_005
					call {U}HasBall Character_006 => False
					call {U}HasSpecialItem Guide => True
					call {U}HasSpecialItem Wall => False
					call {U}IsSelectedItem ItemA => False");
			}
		}

		// The saved last reward day is moved back through the game's own data and save calls.
		const string Yesterday = "call " + U + "_defaultData.set_CheckDailyRewardTime 2020-01-01\ncall " + U + "SaveDefaultData\n";

		[Fact]
		public void DailyRewardOnceADayAndTheDay8RewardOnDay7OfLaterWeeks()
		{
			using (var host = new Host()) {
				// Day 1 gives ItemA, and a second claim the same day is refused. Setting PlayDay
				// to 6 makes the next claim day 7, which gives Character_003 and a second ItemB.
				Play(host, $@"call {U}CheckDailyReward => True
					call {U}CheckDailyReward => False
					call {U}GetItemCount ItemA => 1
					{Yesterday}
					call {U}CheckDailyReward => True
					call {U}GetPlayDay => 2
					call {U}GetItemCount ItemB => 1
					call {U}_defaultData.set_PlayDay 6
					{Yesterday}
					call {U}CheckDailyReward => True
					call {U}GetPlayDay => 7
					call {U}HasBall Character_003 => True
					call {U}GetItemCount ItemB => 2
					show {U}Diamond => 60");
				// On the next start the same day is still refused. After day 7 the count restarts
				// at 1 with IsSecondWeekOver set, and day 7 of that week gives ItemC and ItemD
				// instead.
				Play(host, $@"call {U}CheckDailyReward => False
					{Yesterday}
					call {U}CheckDailyReward => True
					call {U}GetPlayDay => 1
					show {U}IsSecondWeekOver => True
					call {U}GetItemCount ItemA => 2
					call {U}_defaultData.set_PlayDay 6
					{Yesterday}
					call {U}CheckDailyReward => True
					show {U}Diamond => 65
					call {U}GetItemCount ItemC => 1
					call {U}GetItemCount ItemD => 1
					call {U}HasBall Character_003 => True");
			}
		}

		[Fact]
		public void AdViewsUpToTenAClaimEachClearedOnANewDay()
		{
			using (var host = new Host()) {
				string views = string.Concat(Enumerable.Repeat($"call {U}AddVideoViewData\n", 11));
				// The list stops at 10 of the 11 views, so slot 11 can't be claimed. A slot
				// claimed by GainRewardAdItem or marked by SetVideoViewData is no longer
				// claimable, and a same-day CheckDailyAdReward keeps the list.
				Play(host, $@"call {U}CheckDailyAdReward
					{views}
					show {U}ViewRewardDataList.Count => 10
					call {U}IsRewardAdItem 11 => False
					call {U}GainRewardAdItem 2
					call {U}IsRewardAdItem 2 => False
					call {U}IsRewardAdItem 3 => True
					call {U}SetVideoViewData 3 true
					call {U}CheckDailyAdReward
					show {U}ViewRewardDataList.Count => 10");
				// Moving the ad reward date back makes CheckDailyAdReward empty the list, and
				// counting restarts at slot 1.
				Play(host, $@"call {U}IsRewardAdItem 3 => False
					call {U}_defaultData.set_CheckDailyAdRewardTime 2020-01-01
					call {U}CheckDailyAdReward
					show {U}ViewRewardDataList.Count => 0
					call {U}AddVideoViewData
					call {U}IsRewardAdItem 1 => True");
			}
		}

		[Fact]
		public void BossRecordsKeepTheBestOnly()
		{
			using (var host = new Host()) {
				// Each record of A-1 is kept on its own: fewest shots 4, shortest time 20, highest
				// score 700, which the later 650 doesn't lower. A score alone doesn't clear 2001.
				// The setters keep the higher 300 and 12.
				Play(host, $@"call {U}ClearBoss 1001 40 4 500
					call {U}ClearBoss 1001 50 6 400
					call {U}ClearBoss 1001 20 5 700
					call {U}UpdateBossScore 1001 650
					call {U}UpdateBossScore 2001 80
					call {U}set_NormalModeBestScore 300
					call {U}set_NormalModeBestScore 200
					call {U}set_ItemModeBestTurn 12
					call {U}set_ItemModeBestTurn 9
					call {U}SaveData");
				// 700 + 80 points, A-1 in 4 of 13 turns: 3 stars (x1000), no badge
				Play(host, $@"call {U}GetBossClearShotCount 1001 => 4
					call {U}GetBossClearTime 1001 => 20
					call {U}GetBossScore 1001 => 700
					call {U}IsClearBoss 1001 => True
					call {U}IsClearBoss 3001 => False
					call {U}IsClearBoss 2001 => False
					call {U}GetBossClearStageCount BossA => 1
					call {U}GetBossClearStageCount BossB => 0
					show {U}BossModeBestScore => 3780
					show {U}BossPlayedTotalTurn => 4
					show {U}NormalModeBestScore => 300
					show {U}ItemModeBestTurn => 12");
			}
		}

		[Fact]
		public void StagesBossModesAndTheBossD50Stages()
		{
			using (var host = new Host()) {
				// Clearing 1004 opens 1005. AddStage refuses a duplicate. Marking Boss C played
				// before it is bought has no effect.
				Play(host, $@"call {U}CanPlayStage 1005 => False
					call {U}ClearBoss 1004 10 3 100
					call {U}CanPlayStage 1005 => True
					call {U}CanPlayStage 4005 => False
					call {U}AddStage 4005 => True
					call {U}AddStage 4005 => False
					call {U}SetBossModePlayed BossC
					call {U}IsBossModePlayed BossC => False
					call {U}SetBossModeBuy BossC
					call {U}IsBossModeBuy BossC => True
					call {U}SetBossModePlayed BossC
					call {U}HasBossD50Stage => False
					call {U}GotBossD50Stage
					call {U}SaveData");
				Play(host, $@"call {U}CanPlayStage 4005 => True
					call {U}HasStage 4005 => True
					call {U}IsBossModePlayed BossC => True
					call {U}IsBossModeBuy BossD => False
					call {U}HasBossD50Stage => True");
			}
		}

		[Fact]
		public void BossListAndCachedStageLayouts()
		{
			using (var host = new Host()) {
				const string B = "BossDataManager.Instance.";
				// Ids are the mode's base plus the stage number, so C's third stage is 3003. D
				// runs from 4001 to 4021, which makes 4022 null. A layout fetched twice is cached
				// once, and keys keep the order of first fetch.
				Play(host, $@"call {B}GetBossCount BossA => 4
					call {B}GetBossCount BossE => 4
					show {B}_bossDataDic.Keys => 1001, 1002, 1003, 1004, 2001, 2002, 2003, 2004, 3001, 3002, 3003, 3004, 4001, 4002, 4003, 4004, 4005, 4006, 4007, 4008, 4009, 4010, 4011, 4012, 4013, 4014, 4015, 4016, 4017, 4018, 4019, 4020, 4021, 5001, 5002, 5003, 5004
					call BossDataManager.GetBossID BossC 3 => 3003
					call BossDataManager.GetBaseID D => 4000
					call {B}GetBossData 4022 => null
					call {B}GetBossStageData BossB_002 => BossStageData
					call {B}GetBossStageData BossB_002 => BossStageData
					call {B}GetBossStageData BossC_001 => BossStageData
					show {B}_bossStageDataDic.Keys => BossB_002, BossC_001
					call {B}RemoveBossStageData BossB_002
					show {B}_bossStageDataDic.Keys => BossC_001
					call {B}RemoveAllBossStageData
					show {B}_bossStageDataDic.Count => 0
					call {B}Reload
					call {B}GetBossCount BossC => 4");
			}
		}

		[Fact]
		public void ItemNamesAndContentsInTheChosenLanguage()
		{
			using (var host = new Host()) {
				const string Popup = "/GameScene/Canvas/BuyPopup/";
				const string Buy = "scene GameScene Item\nclick /GameScene/Canvas/UI/ItemBar/Slot3 OnClickButton\n";
				// the shop's bottom bar (ItemF) and random box each show their own name and content
				const string Shop = "scene MainScene\nclick /MainScene/ItemShopButton OnClickButton\nclick /MainScene/Canvas/ItemShopPopup/Items/", Main = "/MainScene/Canvas/BuyPopup";
				Play(host, $"{Shop}ItemF OnClickButton\nshow {Main}/Content => A bar appears at the bottom and bounces your last ball back up.\nclick {Main} OnClickClose\n"
					+ $"{Shop}ItemRandomBox OnClickButton\nshow {Main}/Name => Random Box\nshow {Main}/Content => Opens into a random item.");
				// ChangeLanguage KOR is kept, so the next start shows the same popup in Korean.
				Play(host, $"{Buy}show {Popup}Name => Scatter\nshow {Popup}Content => Sends every ball off in a random direction.\ncall TextManager.Instance.ChangeLanguage KOR");
				Play(host, $"{Buy}show {Popup}Name => 랜덤 방향\nshow {Popup}Content => 모든 공을 무작위 방향으로 날려 보냅니다.");
			}
		}

		[Fact]
		public void SignInRegistersTheDeviceIdOnceThenAuthenticates()
		{
			using (var host = new Host()) {
				// LogoScene signs in: UserManager.Init takes the device id, LoginGameSpark registers it the first time.
				string output = Play(host, $"click /AgreeScene OnClick_Yes\nwait 1\nshow {U}IsAgree => True");
				// "OnAndroidIdLoaded() => UserID: " is 31 characters, so [31..] leaves just the
				// id.
				string id = output.Split('\n').First(l => l.StartsWith("OnAndroidIdLoaded() => UserID: "))[31..];
				Assert.Contains("[gamesparks] registration " + id + ": ok", output);
				Assert.Contains("[gamesparks] authentication " + id + ": ok", output);
				Assert.DoesNotContain(id + "pw", File.ReadAllText(Path.Combine(host.DataDir, "gamesparks_users.json")));	// the password is not made from the id
				// On the second start the id is found under checkName, so there is only
				// authentication. Deleting checkName makes the third start register again.
				output = Play(host, $"show UnityEngine.PlayerPrefs.GetString checkName => {id}\nshow {U}IsAgree => False\ncall {U}set_IsAgree true\ncall UnityEngine.PlayerPrefs.DeleteKey checkName", "ko_KR.UTF-8");
				Assert.DoesNotContain("registration", output);
				Assert.Contains("authentication " + id + ": ok", output);
				// the server already holds the id: "TAKEN" counts as registered
				output = Play(host, $"show {U}IsAgree => True", "ko_KR.UTF-8");
				Assert.Contains("TAKEN", output);
				Assert.Contains("authentication " + id + ": ok", output);
			}
		}
	}
}
