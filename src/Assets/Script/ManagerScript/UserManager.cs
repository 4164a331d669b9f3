/*
 * Keeps the player's local progress in three in-memory records: general state (currency, items,
 * balls, selections, daily and ad reward state), best scores, and per-boss results. Each record is
 * stored as encrypted JSON in its own file under the persistent data path. The static Instance's
 * constructor builds the daily reward table, loads all three files and fills empty collections
 * with starting values. Some mutators save their record at once; others change memory only, and
 * the change is written by the next save of that record. Badge and star balances are never stored;
 * they are recomputed from boss results plus used and acquired counters. Login to GameSparks uses
 * a device id loaded through AndroidNativeUtility, and all three records can be exported and
 * imported as one encrypted '#'-joined string.
 */
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using JsonFx.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class UserManager
{
	/// <summary>
	/// Set when the class is initialized, so the constructor's file loading runs before any member
	/// of Instance is used.
	/// </summary>
	public static UserManager Instance = new UserManager();

	public const int ITEM_MODE_OPEN_COUNT = 1;

	public const int BOSS_MODE_OPEN_COUNT = 2;

	[Header("Other")]
	private string _dataSaveKey = "SAVE_DATA_KEY_PLACEHOLDER_32CHAR";

	/// <summary>
	/// Each of the three paths holds one record: DefaultData here, BossClearData in the "boss"
	/// file, ScoreData in the "score" file.
	/// </summary>
	private readonly string SAVE_PATH_DEFAULT = Application.persistentDataPath + "/data_e";

	private readonly string SAVE_PATH_STAGE_CLEAR = Application.persistentDataPath + "/data_boss_e";

	private readonly string SAVE_PATH_SCORE = Application.persistentDataPath + "/data_score_e";

    /// <summary>
    /// Replaced wholesale when the matching file loads. If loading fails, these fresh instances
    /// with their field defaults stay in use.
    /// </summary>
    private UserManager.DefaultData _defaultData = new UserManager.DefaultData();

    private UserManager.ScoreData _scoreData = new UserManager.ScoreData();

    private UserManager.BossClearData _bossClearData = new UserManager.BossClearData();

	/// <summary>
	/// Length of one daily reward cycle. CheckDailyReward wraps PlayDay back to 1 after this day.
	/// </summary>
	public const int DAYLY_REWARD_COUNT = 7;

	private bool _gamesparksLogined;

	private DailyRewardData _dailyRewardData;

	/// <summary>
	/// Stored by Init on the first call only.
	/// </summary>
	private UserManager.ResultLogin _resultLogin;

	/// <summary>
	/// Set on the first Init so later calls report success right away without subscribing again.
	/// </summary>
	private bool _init;

	private bool _snsLogin;

	/// <summary>
	/// Stays null until OnAndroidIdLoaded runs. LoginGameSpark passes it as the registration user
	/// name.
	/// </summary>
	private string _userId;

	private string _gameVersion;

	public string GameVersion
	{
		get
		{
			return this._gameVersion;
		}
	}

	public DailyRewardData DailyRewardData
	{
		get
		{
			return this._dailyRewardData;
		}
	}

	public CharacterID CurrentBallID
	{
		get
		{
			return this._defaultData.CurrentBallID;
		}
	}

	public Dictionary<string, bool> ViewRewardDataList
	{
		get
		{
			return this._defaultData.viewRewardDataList;
		}
	}

	/// <summary>
	/// Each best-value setter only raises the stored value: with a best of 120, assigning 90 keeps
	/// 120 and assigning 150 stores 150. None of these setters save; SaveScoreData writes them.
	/// </summary>
	public int NormalModeBestTurn
	{
		get
		{
			return this._scoreData.NormalModeBestTurn;
		}
		set
		{
			if (this._scoreData.NormalModeBestTurn < value)
			{
				this._scoreData.NormalModeBestTurn = value;
			}
		}
	}

	public int ItemModeBestTurn
	{
		get
		{
			return this._scoreData.ItemModeBestTurn;
		}
		set
		{
			if (this._scoreData.ItemModeBestTurn < value)
			{
				this._scoreData.ItemModeBestTurn = value;
			}
		}
	}

	public int NormalModeBestScore
	{
		get
		{
			return this._scoreData.NormalModeBestScore;
		}
		set
		{
			if (this._scoreData.NormalModeBestScore < value)
			{
				this._scoreData.NormalModeBestScore = value;
			}
		}
	}

	public int ItemModeBestScore
	{
		get
		{
			return this._scoreData.ItemModeBestScore;
		}
		set
		{
			if (this._scoreData.ItemModeBestScore < value)
			{
				this._scoreData.ItemModeBestScore = value;
			}
		}
	}

	/// <summary>
	/// Computed on each read from the saved boss entries. Example: one entry with Score 5000 and
	/// ClearShotCount 2 gives 2 badges, so the total is 5000 + stars*1000 + 2000. Shot counts other
	/// than 1 to 3 give no badges. An entry whose boss id is unknown to BossDataManager still adds
	/// its score and badges but no stars.
	/// </summary>
	public long BossModeBestScore
	{
		get
		{
			long totalScore = 0L;
			int badgeCount = 0;
			int starCount = 0;
			for (int i = 0; i < this._bossClearData.DataList.Count; i++)
			{
				totalScore = totalScore + this._bossClearData.DataList[i].Score;
				switch (this._bossClearData.DataList[i].ClearShotCount)
				{
					case 1:
					{
						badgeCount = badgeCount + 3;
						break;
					}
					case 2:
					{
						badgeCount = badgeCount + 2;
						break;
					}
					case 3:
					{
						badgeCount++;
						break;
					}
				}
				BossData bossData = BossDataManager.Instance.GetBossData(this._bossClearData.DataList[i].BossNewID);
				if (bossData != null)
				{
					starCount = starCount + bossData.StarCount(this._bossClearData.DataList[i].ClearShotCount);
				}
			}
			totalScore = totalScore + (long)(starCount * 1000) + (long)(badgeCount * 1000);
			return totalScore;
		}
	}

	/// <summary>
	/// Sums ClearShotCount over every entry, including the 0 stored for entries created only by
	/// UpdateBossScore.
	/// </summary>
	public int BossPlayedTotalTurn
	{
		get
		{
			int totalTurn = 0;
			for (int i = 0; i < this._bossClearData.DataList.Count; i++)
			{
				totalTurn = totalTurn + this._bossClearData.DataList[i].ClearShotCount;
			}
			return totalTurn;
		}
	}

	public bool NewItemGot
	{
		get
		{
			return this._defaultData.NewItemGot;
		}
	}

	public bool IsPlayItemMode
	{
		get
		{
			return this._defaultData.ItemModePlay;
		}
	}

	public bool IsSecondWeekOver
	{
		get
		{
			return this._defaultData.IsSecondWeekOver;
		}
	}

	public int Diamond
	{
		get
		{
			return this._defaultData.Diamond;
		}
	}

	/// <summary>
	/// Outside a Korean system language this is always true. Otherwise it reads the PlayerPrefs
	/// flag, and the setter writes 1 whatever value is assigned.
	/// </summary>
	public bool IsAgree
	{
		get
		{
			if (Application.systemLanguage != SystemLanguage.Korean)
			{
				return true;
			}
			return 1 == PlayerPrefs.GetInt("Agree", 0);
		}
		set
		{
			PlayerPrefs.SetInt("Agree", 1);
		}
	}

	public string UserID
	{
		get
		{
			return this._userId;
		}
	}

	/// <summary>
	/// Fills the reward table for keys 1 to 8. Key 8 is reached only through the day-7 substitution
	/// in CheckDailyReward once a full cycle has passed. LoadData already runs InitData through
	/// LoadDefaultData. The second InitData call finds the collections filled and leaves them
	/// unchanged.
	/// </summary>
	public UserManager()
	{
		this._dailyRewardData = new DailyRewardData();
		this._dailyRewardData.DayReward = new Dictionary<int, DailyRewardData.Reward>();
		DailyRewardData.Reward reward = new DailyRewardData.Reward();
		reward.RewardItems.Add(ItemID.ItemA);
		this._dailyRewardData.DayReward.Add(1, reward);
		reward = new DailyRewardData.Reward();
		reward.RewardItems.Add(ItemID.ItemB);
		this._dailyRewardData.DayReward.Add(2, reward);
		reward = new DailyRewardData.Reward();
		reward.RewardItems.Add(ItemID.ItemA);
		reward.RewardItems.Add(ItemID.ItemC);
		this._dailyRewardData.DayReward.Add(3, reward);
		reward = new DailyRewardData.Reward();
		reward.RewardItems.Add(ItemID.ItemD);
		reward.DiamondCount = 3;
		this._dailyRewardData.DayReward.Add(4, reward);
		reward = new DailyRewardData.Reward();
		reward.RewardItems.Add(ItemID.ItemD);
		reward.RewardItems.Add(ItemID.ItemE);
		reward.DiamondCount = 5;
		this._dailyRewardData.DayReward.Add(5, reward);
		reward = new DailyRewardData.Reward();
		reward.RewardItems.Add(ItemID.ItemC);
		reward.RewardItems.Add(ItemID.ItemE);
		reward.DiamondCount = 7;
		this._dailyRewardData.DayReward.Add(6, reward);
		reward = new DailyRewardData.Reward();
		reward.RewardBall = CharacterID.Character_003;
		reward.RewardItems.Add(ItemID.ItemB);
		reward.DiamondCount = 10;
		this._dailyRewardData.DayReward.Add(7, reward);
		reward = new DailyRewardData.Reward();
		reward.RewardItems.Add(ItemID.ItemB);
		reward.RewardItems.Add(ItemID.ItemC);
		reward.RewardItems.Add(ItemID.ItemD);
		reward.DiamondCount = 5;
		this._dailyRewardData.DayReward.Add(8, reward);
		this.LoadData();
		this.InitData();
	}

	/// <summary>
	/// Returns true only when the ball was not owned before. newMark can set NewItemGot but never
	/// clears it. The list is not saved here.
	/// </summary>
	public bool AddCharacter(CharacterID ballID, bool newMark = false)
	{
		bool added = false;
		if (0 > this._defaultData.BallList.IndexOf(ballID))
		{
			this._defaultData.BallList.Add(ballID);
			added = true;

			if (!this._defaultData.NewItemGot)
			{
				this._defaultData.NewItemGot = newMark;
			}

		}
		return added;
	}

	/// <summary>
	/// Adds the amount as given, so a negative value lowers the balance. It saves the record, then
	/// refreshes the main scene's diamond display if that UI exists.
	/// </summary>
	public void AddDiamond(int diamond)
	{
		this._defaultData.Diamond = this._defaultData.Diamond + diamond;
		this.SaveDefaultData();
		if (MainSceneUI.Instance != null)
		{
			MainSceneUI.Instance.UpdateDiamond();
		}
	}

	/// <summary>
	/// Diamonds go through AddDiamond, which saves. Other items are counted under the enum name
	/// string, starting a new key at count, and these changes are not saved here.
	/// </summary>
	public void AddItem(ItemID itemID, int count, bool newMark = false)
	{
		if (itemID == ItemID.Diamond)
		{
			this.AddDiamond(count);
			return;
		}
		if (this._defaultData.ItemCount.ContainsKey(itemID.ToString()))
		{
			this._defaultData.ItemCount[itemID.ToString()] = this._defaultData.ItemCount[itemID.ToString()] + count;
		}
		else
		{
			this._defaultData.ItemCount.Add(itemID.ToString(), count);
		}
		if (!this._defaultData.NewItemGot)
		{
			this._defaultData.NewItemGot = newMark;
		}
	}

	/// <summary>
	/// A duplicate id is ignored. The list is not saved here.
	/// </summary>
	public void AddSpecialItem(SpecialItemID specialItemID)
	{
		if (0 <= this._defaultData.SpecialItemList.FindIndex((SpecialItemID itemID) => specialItemID == itemID))
		{
			return;
		}

        this._defaultData.SpecialItemList.Add(specialItemID);
		
	}

	public void AddStar(int star)
	{
		this._defaultData.AcquiredStarCount = this._defaultData.AcquiredStarCount + star;
		this.SaveDefaultData();
	}

	public void AddBadge(int badge)
	{
		this._defaultData.AcquiredBadgeCount = this._defaultData.AcquiredBadgeCount + badge;
		this.SaveDefaultData();
	}

	/// <summary>
	/// Caps the daily ad view count at 10. Example: at count 3 it adds key "4" as unclaimed, sets
	/// the count to 4 and saves. If key "4" already exists, nothing changes, including the count.
	/// </summary>
	public void AddVideoViewData()
	{
		if (this._defaultData.RewardViewCount == 10)
		{
			return;
		}
		int nextViewCount = this._defaultData.RewardViewCount + 1;
		if (!this._defaultData.viewRewardDataList.ContainsKey(nextViewCount.ToString()))
		{
			this._defaultData.RewardViewCount = nextViewCount;
			this._defaultData.viewRewardDataList.Add(this._defaultData.RewardViewCount.ToString(), false);
			this.SaveDefaultData();
			Debug.Log("AddVideoViewData() Call");
		}
	}

    /// <summary>
    /// Returns true and saves only when the stage was not owned yet.
    /// </summary>
    public bool AddStage(int stageIndex)
    {
		bool retVal = false;
		if (0 > this._defaultData.haveStageList.IndexOf(stageIndex))
        {
			this._defaultData.haveStageList.Add(stageIndex);
			retVal = true;
			this.SaveDefaultData();
		}
		return retVal;
	}

    /// <summary>
    /// Example: for 2005, stage 2004 must have a positive clear shot count or 2005 must be owned;
    /// 2005 % 1000 is 5, which is not in 1 to 4, so otherwise it is false. For 3001, 3001 % 1000 is
    /// 1, so it is always playable.
    /// </summary>
    public bool CanPlayStage(int stageIndex)
    {
		int passStageIndex = stageIndex - 1;
		// 1. 이전 스테이지가 있다. (그 스테이지를 클리어했는지 확인)
		if(this.GetBossClearShotCount(passStageIndex) > 0)
        {
			return true;
        }

		// 2. 스테이지를 가지고 있다. (새로운 스테이지)
		if (this.HasStage(stageIndex))
		{
			return true;
		}

		// 3. 해당 스테이지가 스테이지 A, B, C, D 의 첫번째 스테이지인 경우
		int stageNumber = stageIndex % 1000;
		if (stageNumber == 0x001 || stageNumber == 0x002 || stageNumber == 0x003 || stageNumber == 0x004)
        {
			return true;
        }

		// 4. 마지막으로 스테이지를 가지고 있지 않다 (false)
		return false;
    }

    /// <summary>
    /// Recomputes the balance on every call. It is true when the balance is at least checkBadge, so
    /// it is true for zero whenever the balance is not negative.
    /// </summary>
    public bool CheckBadge(int checkBadge)
	{
		int badgeCount = 0;
		int starCount = 0;
		this.GetBadgeCountAndStarCount(ref badgeCount, ref starCount);
		return 0 <= badgeCount - checkBadge;
	}

	/// <summary>
	/// Reloads the default record from disk first, which drops any in-memory changes to it that
	/// were not saved. It returns true when a reward was handled for a new local calendar day. The
	/// first call ever counts as a new day, because the stored time is empty.
	/// </summary>
	public bool CheckDailyReward()
	{
		bool isNewDay = false;
		this.LoadDefaultData();
		DateTime now = DateTime.Now;
		DateTime dateTime = now;
		if (!string.IsNullOrEmpty(this._defaultData.CheckDailyRewardTime))
		{
			dateTime = Convert.ToDateTime(this._defaultData.CheckDailyRewardTime, System.Globalization.CultureInfo.InvariantCulture);
			// Only year, month and day are compared, so the time of day is ignored. A clock moved
			// backwards to a different date also counts as a new day.
			if (now.Year != dateTime.Year || now.Month != dateTime.Month || now.Day != dateTime.Day)
			{
				isNewDay = true;
			}
		}
		else
		{
			isNewDay = true;
		}
		if (isNewDay)
		{
			int playDay = this._defaultData.PlayDay + 1;
			this._defaultData.PlayDay = playDay;
			// Example: PlayDay 7 on a new day becomes 8, which exceeds the cycle, so the stored
			// day resets to 1, the second-cycle flag is set, and the day-1 reward is given.
			if (DAYLY_REWARD_COUNT < playDay)
			{
				this._defaultData.PlayDay = 1;
				this._defaultData.IsSecondWeekOver = true;
				playDay = 1;
			}
			// After the first cycle, day 7 pays reward key 8 instead of key 7. The stored PlayDay
			// stays 7, so the next day still wraps to 1.
			if (playDay == DAYLY_REWARD_COUNT && this._defaultData.IsSecondWeekOver)
			{
				playDay = 8;
			}
			// Stored with the invariant culture so that the Convert.ToDateTime call above can
			// parse it back the same way on any device locale.
			this._defaultData.CheckDailyRewardTime = DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture);
			DailyRewardData.Reward reward = null;
			if (this._dailyRewardData.DayReward.TryGetValue(playDay, out reward))
			{
				if (reward.RewardBall != CharacterID.None)
				{
					this.AddCharacter(reward.RewardBall, true);
				}
				// AddCharacter and AddItem do not save, and AddDiamond saves mid-way. The
				// SaveDefaultData below writes the complete result.
				for (int i = 0; i < reward.RewardItems.Count; i++)
				{
					this.AddItem(reward.RewardItems[i], 1, true);
				}
				this.AddDiamond(reward.DiamondCount);
			}
			this.SaveDefaultData();
		}
		return isNewDay;
	}

	/// <summary>
	/// Resets the ad reward list when no reset date is stored or when the stored date is a
	/// different calendar day.
	/// </summary>
	public void CheckDailyAdReward()
	{
		DateTime now = DateTime.Now;
		DateTime dateTime = now;
		if (!string.IsNullOrEmpty(this._defaultData.CheckDailyAdRewardTime))
		{
			dateTime = Convert.ToDateTime(this._defaultData.CheckDailyAdRewardTime, System.Globalization.CultureInfo.InvariantCulture);
			if (now.Year != dateTime.Year || now.Month != dateTime.Month || now.Day != dateTime.Day)
			{
				this.InitViewRewardDataData();
			}
		}
		else
		{
			this.InitViewRewardDataData();
		}
	}

	public void ConfirmItemModeFirstPlay()
	{
		this._defaultData.ItemModePlay = true;
		this.SaveDefaultData();
	}

	public void ConfirmNewItem()
	{
		this._defaultData.NewItemGot = false;
		this.SaveDefaultData();
	}

    /// <summary>
    /// Same rule as CheckBadge, applied to the recomputed star balance.
    /// </summary>
    public bool CheckStar(int checkStar)
	{
		int badgeCount = 0;
		int starCount = 0;
		this.GetBadgeCountAndStarCount(ref badgeCount, ref starCount);
		return 0 <= starCount - checkStar;
	}

	public bool HasBall(CharacterID ballID)
	{
		return 0 <= this._defaultData.BallList.IndexOf(ballID);
	}

    public bool HasSpecialItem(SpecialItemID specialItemID)
    {
		return 0 <= this._defaultData.SpecialItemList.FindIndex((SpecialItemID itemID) => specialItemID == itemID);
	}

	public bool IsSelectedSpecialItem(SpecialItemID specialItemID)
	{
		return 0 <= this._defaultData.SelectedSpecialItemList.FindIndex((SpecialItemID itemID) => specialItemID == itemID);
	}

	public bool HasStage(int stageIndex)
    {
		return 0 <= this._defaultData.haveStageList.IndexOf(stageIndex);
	}

	/// <summary>
	/// True when the balance covers the cost. Zero is true whenever the balance is not negative.
	/// </summary>
	public bool CheckDiamond(int diamond)
	{
		return 0 <= this._defaultData.Diamond - diamond;
	}

	/// <summary>
	/// Uses the first entry with this id. Entries created only by UpdateBossScore have a shot count
	/// of 0, so they report not cleared.
	/// </summary>
	public bool IsClearBoss(int bossID)
	{
		for (int i = 0; i < this._bossClearData.DataList.Count; i++)
		{
			if (this._bossClearData.DataList[i].BossNewID.Equals(bossID))
			{
				Debug.Log("ClearBoss:" + bossID);
				return 0 < this._bossClearData.DataList[i].ClearShotCount;
			}
		}
		return false;
	}

    

    public bool IsSelectedItem(ItemID itemID)
	{
		return 0 <= this._defaultData.SelectedItem.IndexOf(itemID);
	}

    /// <summary>
    /// A key in BossBuyAndPlay marks the mode as bought. Its value records whether it has been
    /// played since.
    /// </summary>
    public bool IsBossModeBuy(ModeType bossMode)
	{
		return this._defaultData.BossBuyAndPlay.ContainsKey(bossMode.ToString());
	}

	/// <summary>
	/// Adds the key as not played. It is not saved here, and ClearBoss relies on its own later
	/// save.
	/// </summary>
	public void SetBossModeBuy(ModeType bossMode)
	{
		if (!this.IsBossModeBuy(bossMode))
		{
			this._defaultData.BossBuyAndPlay.Add(bossMode.ToString(), false);
		}
	}

	public void GotBossD50Stage()
	{
		this._defaultData.BossDStage50Check = true;
		this.SaveDefaultData();
	}

	public bool HasBossD50Stage()
	{
		return this._defaultData.BossDStage50Check;
	}

    /// <summary>
    /// An unbought mode reads as false, because TryGetValue leaves the default.
    /// </summary>
    public bool IsBossModePlayed(ModeType bossMode)
	{
		bool played = false;
		this._defaultData.BossBuyAndPlay.TryGetValue(bossMode.ToString(), out played);
		return played;
	}

	/// <summary>
	/// For an existing entry, time and shot count are replaced only by smaller positive values, or
	/// when the stored value is 0 or less. Score only rises. Example: stored time 40 and shots 3, a
	/// call with 35 and 2 stores 35 and 2, and a call with 0 and 0 keeps them. The unlock checks
	/// run only when an entry already exists. A first clear just appends an entry.
	/// </summary>
	public void ClearBoss(int bossID, int clearTime, int clearShotCount, long score)
	{
		bool isNewEntry = true;
		for (int i = 0; i < this._bossClearData.DataList.Count; i++)
		{
			if (this._bossClearData.DataList[i].BossNewID.Equals(bossID))
			{
				BossData bossData = BossDataManager.Instance.GetBossData(bossID);
				if (!UserManager.Instance.HasBossD50Stage() && bossData.Type.Equals("D") && bossData.Number == 21)
				{
					UserManager.Instance.GotBossD50Stage();
				}
				// Reaching the last stage of type A marks mode B as bought, and the last stage of
				// type B marks mode C. Other types unlock nothing here.
				if (bossData.Number == BossDataManager.MaxBossStage)
				{
					string type = bossData.Type;
					if (type == "A")
					{
						this.SetBossModeBuy(ModeType.BossB);
					}
					else if (type == "B")
					{
						this.SetBossModeBuy(ModeType.BossC);
					}
				}
				isNewEntry = false;
				if (0 < clearTime && (this._bossClearData.DataList[i].ClearTime > clearTime || 0 >= this._bossClearData.DataList[i].ClearTime))
				{
					this._bossClearData.DataList[i].ClearTime = clearTime;
				}
				if (this._bossClearData.DataList[i].Score < score)
				{
					this._bossClearData.DataList[i].Score = score;
				}
				if (0 < clearShotCount && (this._bossClearData.DataList[i].ClearShotCount > clearShotCount || 0 >= this._bossClearData.DataList[i].ClearShotCount))
				{
					this._bossClearData.DataList[i].ClearShotCount = clearShotCount;
				}
				break;
			}
		}
		if (isNewEntry)
		{
			this._bossClearData.DataList.Add(new UserManager.BossClearData.BossStageData()
			{
				BossNewID = bossID,
				ClearTime = clearTime,
				ClearShotCount = clearShotCount,
				Score = score
			});
		}
		this.SaveStageClearData();
	}

	public bool CheckFacebookReward()
	{
		return true;
	}

    /// <summary>
    /// Returns the live list's enumerator. Changing the selection while enumerating makes MoveNext
    /// throw.
    /// </summary>
    public System.Collections.IEnumerator SelectedItemEnumerator()
	{
		return this._defaultData.SelectedItem.GetEnumerator();
	}

	/// <summary>
	/// Adds onto whatever the caller passes in, and callers pass 0. It walks BossDataManager's
	/// bosses mode by mode and stops at the first mode with no enumerator. Badges per clear are 3,
	/// 2 or 1 for 1, 2 or 3 shots. Example: clears in 1 and 3 shots give 4, used 2 and acquired 1
	/// make the result 3.
	/// </summary>
	public void GetBadgeCountAndStarCount(ref int badgeCount, ref int starCount)
	{
        for (ModeType i = ModeType.BossA; (int)i <= 12; i++)
        {
			IEnumerator enumerator = BossDataManager.Instance.GetBossEnumerator(i);
			if (enumerator == null)
			{
				break;
			}
			while (enumerator.MoveNext())
			{
				BossData bossData = enumerator.Current as BossData;
				if (bossData != null)
				{
					int bossClearShotCount = this.GetBossClearShotCount(bossData.BossID);
					switch (bossClearShotCount)
					{
						case 1:
						{
							badgeCount = badgeCount + 3;
							break;
						}
						case 2:
						{
							badgeCount = badgeCount + 2;
							break;
						}
						case 3:
						{
							badgeCount++;
							break;
						}
					}
					starCount = starCount + bossData.StarCount(bossClearShotCount);
				}
			}
		}
		// Spending is stored as a used counter, not deducted from a stored balance, so the balance
		// is only ever this derived value.
		badgeCount = badgeCount - this._defaultData.UsedBadgeCount;
		starCount = starCount - this._defaultData.UsedStarCount;
		badgeCount = badgeCount + this._defaultData.AcquiredBadgeCount;
		starCount = starCount + this._defaultData.AcquiredStarCount;
	}

	/// <summary>
	/// Counts entries with a positive shot count whose boss type maps to the enum member "Boss" +
	/// Type. Enum.Parse throws if no such member exists. Bosses unknown to BossDataManager are
	/// skipped.
	/// </summary>
	public int GetBossClearStageCount(ModeType bossType)
	{
		int clearCount = 0;
		BossData bossData = null;
		for (int i = 0; i < this._bossClearData.DataList.Count; i++)
		{
			if (0 >= this._bossClearData.DataList[i].ClearShotCount)
			{
				continue;
			}
			bossData = BossDataManager.Instance.GetBossData(this._bossClearData.DataList[i].BossNewID);
			if (bossData != null)
			{
				ModeType modeType = (ModeType)Enum.Parse(typeof(ModeType), string.Concat("Boss", bossData.Type));
				if (modeType == bossType)
				{
					clearCount++;
				}
			}
		}
		return clearCount;
	}

	/// <summary>
	/// Returns 0 when there is no entry, which callers read the same as not cleared.
	/// </summary>
	public int GetBossClearShotCount(int bossID)
	{
		int clearShotCount = 0;
		for (int i = 0; i < this._bossClearData.DataList.Count; i++)
		{
			if (this._bossClearData.DataList[i].BossNewID.Equals(bossID))
			{
				clearShotCount = this._bossClearData.DataList[i].ClearShotCount;
				break;
			}
		}
		return clearShotCount;
	}

	/// <summary>
	/// -1 means no entry exists. 0 means an entry exists but holds no positive time, as with
	/// score-only entries.
	/// </summary>
	public int GetBossClearTime(int bossID)
	{
		int clearTime = -1;
		for (int i = 0; i < this._bossClearData.DataList.Count; i++)
		{
			if (this._bossClearData.DataList[i].BossNewID.Equals(bossID))
			{
				clearTime = this._bossClearData.DataList[i].ClearTime;
				break;
			}
		}
		return clearTime;
	}

	public long GetBossScore(int bossID)
	{
		long score = 0L;
		for (int i = 0; i < this._bossClearData.DataList.Count; i++)
		{
			if (this._bossClearData.DataList[i].BossNewID.Equals(bossID))
			{
				score = this._bossClearData.DataList[i].Score;
				break;
			}
		}
		return score;
	}
	/// <summary>
	/// An item that has never been counted returns 0.
	/// </summary>
	public int GetItemCount(ItemID itemID)
	{
		int count = 0;
		this._defaultData.ItemCount.TryGetValue(itemID.ToString(), out count);
		return count;
	}

	public int GetPlayDay()
	{
		return this._defaultData.PlayDay;
	}

	/// <summary>
	/// The first call stores the callback, subscribes for the device id and requests it. It then
	/// reports success without waiting, so UserID may still be null when resultLogin runs.
	/// </summary>
	public void Init(long gameVersion, UserManager.ResultLogin resultLogin)
	{
		if (this._init)
		{
			resultLogin(true, false);
			return;
		}
		this._init = true;
		this._resultLogin = resultLogin;
		this._gameVersion = gameVersion.ToString();
		AndroidNativeUtility.OnAndroidIdLoaded += OnAndroidIdLoaded;
		SA.Common.Pattern.Singleton<AndroidNativeUtility>.Instance.LoadAndroidId();
		this._resultLogin(true, false);
	}

	public void SnsLogin()
	{
		if (this._snsLogin)
		{
			return;
		}
		this._snsLogin = true;
	}

	private void SnsLoginResult(bool succeed)
	{
	}

	/// <summary>
	/// Unsubscribes first, so only the first id delivered after Init is kept.
	/// </summary>
	private void OnAndroidIdLoaded(string id)
	{
		Debug.Log(string.Concat("OnAndroidIdLoaded() => UserID: ", id));
		AndroidNativeUtility.OnAndroidIdLoaded -= OnAndroidIdLoaded;
		this._userId = id;
	}
	/// <summary>
	/// True only for a view slot that exists and has not been claimed yet.
	/// </summary>
	public bool IsRewardAdItem(string itemIdx)
	{
		if (!this._defaultData.viewRewardDataList.ContainsKey(itemIdx))
		{
			return false;
		}
		if (this._defaultData.viewRewardDataList[itemIdx])
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Marks the slot claimed without saving. SetVideoViewData is the variant that saves.
	/// </summary>
	public void GainRewardAdItem(string itemIdx)
	{
		if (!this._defaultData.viewRewardDataList.ContainsKey(itemIdx))
		{
			return;
		}
		this._defaultData.viewRewardDataList[itemIdx] = true;
	}

    /// <summary>
    /// Empties the slots and the count, records midnight of today as the reset date, and saves.
    /// CheckDailyAdReward compares this date on its next call.
    /// </summary>
    public void InitViewRewardDataData()
	{
		this._defaultData.viewRewardDataList.Clear();
		this._defaultData.RewardViewCount = 0;
		DateTime nowDate = DateTime.Now;

		DateTime dateTime = new DateTime(nowDate.Year, nowDate.Month, nowDate.Day, 0, 0, 0);
		this._defaultData.CheckDailyAdRewardTime = dateTime.ToString(System.Globalization.CultureInfo.InvariantCulture);
		SaveDefaultData();

		Debug.Log("InitViewRewardDataData() Call");
	}

    /// <summary>
    /// The default record is loaded first, then each other file on its own. A missing or unreadable
    /// file is logged and leaves that record as it was.
    /// </summary>
    public void LoadData()
	{
		this.LoadDefaultData();
		try
		{
			string json = File.ReadAllText(this.SAVE_PATH_SCORE);
			json = Encrypt.AESDecrypt256(json, this._dataSaveKey);
			this._scoreData = JsonReader.Deserialize<UserManager.ScoreData>(json);
		}
		catch (Exception ex)
		{
			Debug.Log(string.Concat("<color=green>", ex, "</color>"));
		}
		try
		{
			string json = File.ReadAllText(this.SAVE_PATH_STAGE_CLEAR);
			json = Encrypt.AESDecrypt256(json, this._dataSaveKey);
			this._bossClearData = JsonReader.Deserialize<UserManager.BossClearData>(json);
		}
		catch (Exception ex)
		{
			Debug.Log(string.Concat("<color=green>", ex, "</color>"));
		}
	}

	/// <summary>
	/// InitData runs on success and on failure, so the collections are filled in either case.
	/// </summary>
	private void LoadDefaultData()
	{
		try
		{
			string json = File.ReadAllText(this.SAVE_PATH_DEFAULT);
			json = Encrypt.AESDecrypt256(json, this._dataSaveKey);
			this._defaultData = JsonReader.Deserialize<UserManager.DefaultData>(json);
		}
		catch (Exception ex)
		{
			Debug.Log(string.Concat("<color=green>", ex, "</color>"));
		}
		this.InitData();
	}

	/// <summary>
	/// Expects the string produced by GetSaveData: default, score and boss JSON in that order,
	/// separated by '#'. Fewer than three parts throws. Parts are assigned one by one, so a failure
	/// on a later part leaves the earlier records already replaced and nothing saved.
	/// </summary>
	public void OverwriteData(string loadData)
	{
		string decrypted = Encrypt.AESDecrypt256(loadData, this._dataSaveKey);
		string[] parts = decrypted.Split(new char[] { '#' });
		this._defaultData = JsonReader.Deserialize<UserManager.DefaultData>(parts[0]);
		this._scoreData = JsonReader.Deserialize<UserManager.ScoreData>(parts[1]);
		this._bossClearData = JsonReader.Deserialize<UserManager.BossClearData>(parts[2]);
		this.SaveData();
	}

	/// <summary>
	/// File.Delete does not throw for a missing file. If a delete does throw, the in-memory records
	/// are kept. The reset records are not written until the next save.
	/// </summary>
	public void RemoveData()
	{
		try
		{
			File.Delete(this.SAVE_PATH_DEFAULT);
			File.Delete(this.SAVE_PATH_SCORE);
			File.Delete(this.SAVE_PATH_STAGE_CLEAR);
			this._defaultData = new UserManager.DefaultData();
			this._scoreData = new UserManager.ScoreData();
			this._bossClearData = new UserManager.BossClearData();
			this.InitData();
		}
		catch (Exception ex)
		{
			Debug.Log(string.Concat("<color=green>", ex, "</color>"));
		}
	}

	/// <summary>
	/// Seeds starting values only into empty collections, so loaded data is left alone. The one
	/// exception is adding Character_000 when it is missing from a non-empty list, and that is the
	/// only branch that saves immediately.
	/// </summary>
	private void InitData()
	{
		if (this._defaultData.SelectedItem.Count == 0)
		{
			this._defaultData.SelectedItem.Add(ItemID.ItemA);
			this._defaultData.SelectedItem.Add(ItemID.ItemB);
			this._defaultData.SelectedItem.Add(ItemID.ItemC);
			this._defaultData.SelectedItem.Add(ItemID.ItemD);
		}

        if (this._defaultData.BallList.Count == 0)
		{
			this._defaultData.BallList.Add(CharacterID.Character_000);
		}
		else if (0 > this._defaultData.BallList.IndexOf(CharacterID.Character_000))
		{
			this._defaultData.BallList.Add(CharacterID.Character_000);
			this.SaveDefaultData();
		}
		if (this._defaultData.ItemCount.Count == 0)
		{
			this._defaultData.ItemCount.Add(ItemID.ItemA.ToString(), 0);
			this._defaultData.ItemCount.Add(ItemID.ItemB.ToString(), 0);
			this._defaultData.ItemCount.Add(ItemID.ItemC.ToString(), 0);
			this._defaultData.ItemCount.Add(ItemID.ItemD.ToString(), 0);
		}

		// These seeded ids are what HasStage and step 2 of CanPlayStage find on a fresh profile.
		if (this._defaultData.haveStageList.Count == 0)
        {
			this._defaultData.haveStageList.Add(2001);
			this._defaultData.haveStageList.Add(2002);
			this._defaultData.haveStageList.Add(2003);
			this._defaultData.haveStageList.Add(2004);
			this._defaultData.haveStageList.Add(3001);
			this._defaultData.haveStageList.Add(3002);
			this._defaultData.haveStageList.Add(3003);
			this._defaultData.haveStageList.Add(3004);
			this._defaultData.haveStageList.Add(4001);
			this._defaultData.haveStageList.Add(4002);
			this._defaultData.haveStageList.Add(4003);
			this._defaultData.haveStageList.Add(4004);
			this._defaultData.haveStageList.Add(5001);
			this._defaultData.haveStageList.Add(5002);
			this._defaultData.haveStageList.Add(5003);
			this._defaultData.haveStageList.Add(5004);
			this._defaultData.haveStageList.Add(1001);
		}

	}

	/// <summary>
	/// Without a saved name, it registers under UserID and then authenticates with the stored
	/// random password. With a saved name, it authenticates with that name. The delegate gets true
	/// only when the authentication response has no errors.
	/// </summary>
	public void LoginGameSpark(UserManager.LoginGameSparksDelegate loginGameSparksDelegate)
	{
		Debug.Log("LoginGameSpark");
		string savedUserName = PlayerPrefs.GetString("checkName", string.Empty);
		if (string.IsNullOrEmpty(savedUserName))
		{
			this.RegistGameSpark(this.UserID, (bool succeed, string deviceUserId) => {
				if (!succeed)
				{
					loginGameSparksDelegate(false);
					return;
				}
				(new AuthenticationRequest()).SetPassword(PlayerPrefs.GetString("checkPassword", string.Empty)).SetUserName(deviceUserId).Send((AuthenticationResponse response) => {
					if (response.HasErrors)
					{
						loginGameSparksDelegate(false);
					}
					else
					{
						loginGameSparksDelegate(true);
					}
				});
			});
			return;
		}
		// 난수 비밀번호가 없던 때 가입한 계정은 서버에 남은 예전 비밀번호로
		(new AuthenticationRequest()).SetPassword(PlayerPrefs.GetString("checkPassword", string.Concat(savedUserName, "pw"))).SetUserName(savedUserName).Send((AuthenticationResponse response) => {
			if (response.HasErrors)
			{
				loginGameSparksDelegate(false);
			}
			else
			{
				loginGameSparksDelegate(true);
			}
		});
	}

	/// <summary>
	/// The password is created once from 32 random bytes (44 Base64 characters) and stored before
	/// the request, so a failed registration retries with the same password. A "TAKEN" user name is
	/// treated as success and the name is saved, so the next login authenticates with the stored
	/// password.
	/// </summary>
	private void RegistGameSpark(string deviceUserId, UserManager.RegistGameSparksDelegate registGameSparks)
	{
		// 비밀번호는 아이디로 만들지 않고, 처음 가입할 때 암호학적 난수로 한 번 만들어 기기에 보관
		string password = PlayerPrefs.GetString("checkPassword", string.Empty);
		if (string.IsNullOrEmpty(password))
		{
			byte[] bytes = new byte[32];
			using (System.Security.Cryptography.RandomNumberGenerator rng = System.Security.Cryptography.RandomNumberGenerator.Create())
			{
				rng.GetBytes(bytes);
			}
			password = Convert.ToBase64String(bytes);
			PlayerPrefs.SetString("checkPassword", password);
		}
		(new RegistrationRequest()).SetDisplayName(deviceUserId).SetPassword(password).SetUserName(deviceUserId).Send((RegistrationResponse response) => {
			if (!response.HasErrors)
			{
				PlayerPrefs.SetString("checkName", deviceUserId);
				registGameSparks(true, deviceUserId);
			}
			else
			{
				string usernameError = string.Empty;
				if (response.Errors.ContainsKey("USERNAME"))
				{
					usernameError = response.Errors.GetString("USERNAME");
				}
                if (usernameError.Equals("TAKEN"))
				{
					PlayerPrefs.SetString("checkName", deviceUserId);
					registGameSparks(true, deviceUserId);
					return;
				}
				registGameSparks(false, string.Empty);
			}
		});
	}

    /// <summary>
    /// Writes all three files. The score write also triggers the leaderboard and achievement
    /// submission.
    /// </summary>
    public void SaveData()
	{
		this.SaveDefaultData();
		this.SaveScoreData();
		this.SaveStageClearData();
	}

	public void SaveDefaultData()
	{
		try
		{
			string json = JsonWriter.Serialize(this._defaultData);
			string encrypted = Encrypt.AESEncrypt256(json, this._dataSaveKey);
			File.WriteAllText(this.SAVE_PATH_DEFAULT, encrypted);
		}
		catch (Exception ex)
		{
			Debug.Log(string.Concat("<color=green>", ex, "</color>"));
		}
	}

	/// <summary>
	/// The GoogleManager submission runs even when the file write failed.
	/// </summary>
	public void SaveScoreData()
	{
		try
		{
			string json = JsonWriter.Serialize(this._scoreData);
			string encrypted = Encrypt.AESEncrypt256(json, this._dataSaveKey);
			File.WriteAllText(this.SAVE_PATH_SCORE, encrypted);
		}
		catch (Exception ex)
		{
			Debug.Log(string.Concat("<color=green>", ex, "</color>"));
		}
		if (null != GoogleManager.Instance)
		{
			GoogleManager.Instance.SubmitScore();
			GoogleManager.Instance.UnlockAchievement();
		}
	}

	public void SaveStageClearData()
	{
		try
		{
			string json = JsonWriter.Serialize(this._bossClearData);
			string encrypted = Encrypt.AESEncrypt256(json, this._dataSaveKey);
			File.WriteAllText(this.SAVE_PATH_STAGE_CLEAR, encrypted);
		}
		catch (Exception ex)
		{
			Debug.Log(string.Concat("<color=green>", ex, "</color>"));
		}
	}

	/// <summary>
	/// Saves to disk first, then serializes the same three records in the order OverwriteData
	/// expects and encrypts the joined string with the file key.
	/// </summary>
	public string GetSaveData()
	{
		this.SaveData();
		string defaultJson = JsonWriter.Serialize(this._defaultData);
		string scoreJson = JsonWriter.Serialize(this._scoreData);
		string bossClearJson = JsonWriter.Serialize(this._bossClearData);
		string joined = string.Concat(new string[] { defaultJson, "#", scoreJson, "#", bossClearJson });
		return Encrypt.AESEncrypt256(joined, this._dataSaveKey);
	}

	/// <summary>
	/// Keeps the list length fixed by appending the new item and dropping the oldest. Example: [A,
	/// B, C, D] with E selected becomes [B, C, D, E]. An item already selected is ignored. Nothing
	/// is saved here.
	/// </summary>
	public void SelectItem(ItemID itemID)
	{
		if (0 > this._defaultData.SelectedItem.IndexOf(itemID))
		{
			this._defaultData.SelectedItem.Add(itemID);
            this._defaultData.SelectedItem.RemoveAt(0);
			ItemData data = ItemDataManager.Instance.GetData(itemID);
			if (data != null)
			{
				AnalyticsManager.Instance.SendEvent("선택한 아이템", data.Name);
			}
		}
	}

    /// <summary>
    /// Toggles the selection of an owned item and returns whether it is selected afterwards. With
    /// forceSelect, an item that is already selected stays selected and returns true. An item that
    /// is not owned returns false. Nothing is saved.
    /// </summary>
    public bool SelectSpecialItem(SpecialItemID specialItemID, bool forceSelect = false)
    {
		if (this.HasSpecialItem(specialItemID))
        {
			if (this.IsSelectedSpecialItem(specialItemID))
			{
				if (forceSelect == false)
                {
					this._defaultData.SelectedSpecialItemList.Remove(specialItemID);
					return false;
				}
				// 선택 되어 있지만 강제로 선택함...
				return true;
			}
			this._defaultData.SelectedSpecialItemList.Add(specialItemID);
			return true;
        }
		return false;
	}

	/// <summary>
	/// Only an owned ball can be made current. The change is not saved here.
	/// </summary>
	public bool SelectBall(CharacterID ballID)
	{
		if (0 > this._defaultData.BallList.IndexOf(ballID))
		{
			return false;
		}
		this._defaultData.CurrentBallID = ballID;
		CharacterData data = CharacterDataManager.Instance.GetData(ballID);
		if (data != null)
		{
			AnalyticsManager.Instance.SendEvent("선택한 공", data.Name);
		}
		return true;
	}

	/// <summary>
	/// Has effect only for a bought mode, and it is not saved here.
	/// </summary>
	public void SetBossModePlayed(ModeType bossMode)
	{
		if (this.IsBossModeBuy(bossMode))
		{
			this._defaultData.BossBuyAndPlay[bossMode.ToString()] = true;
		}
	}

	/// <summary>
	/// Grants 5 diamonds once. AddDiamond already saves, and the flag is written by that save and
	/// by the one that follows.
	/// </summary>
	public void SetFacebookReward()
	{
		if (this._defaultData.CheckFacebookReward)
		{
			return;
		}
		this._defaultData.CheckFacebookReward = true;
		this.AddDiamond(5);
		this.SaveDefaultData();
	}

	/// <summary>
	/// Does nothing before the slots exist or for an unknown slot key.
	/// </summary>
	public void SetVideoViewData(string viewIdx, bool reward)
	{
		if (this._defaultData.viewRewardDataList.Count == 0)
		{
			return;
		}
		if (this._defaultData.viewRewardDataList.ContainsKey(viewIdx))
		{
			this._defaultData.viewRewardDataList[viewIdx] = reward;
			this.SaveDefaultData();
			Debug.Log("SetVideoViewData() Call");
		}
	}

	/// <summary>
	/// Keeps the highest score. A new entry gets shot count 0 and time 0, so it counts as not
	/// cleared. Nothing is saved here.
	/// </summary>
	public void UpdateBossScore(int bossID, long score)
	{
		bool isNewEntry = true;
		for (int i = 0; i < this._bossClearData.DataList.Count; i++)
		{
			if (this._bossClearData.DataList[i].BossNewID.Equals(bossID))
			{
				isNewEntry = false;
				if (this._bossClearData.DataList[i].Score < score)
				{
					this._bossClearData.DataList[i].Score = score;
				}
				break;
			}
		}
		if (isNewEntry)
		{
			this._bossClearData.DataList.Add(new UserManager.BossClearData.BossStageData()
			{
				BossNewID = bossID,
				ClearTime = 0,
				ClearShotCount = 0,
				Score = score
			});
		}
	}

	/// <summary>
	/// Spends by raising the used counter, because the balance is derived. The check and the
	/// increase both use the recomputed balance.
	/// </summary>
	public bool UseBadge(int badge)
	{
		bool used = false;
		if (this.CheckBadge(badge))
		{
            this._defaultData.UsedBadgeCount += badge;
			this.SaveDefaultData();
			used = true;
		}
		return used;
	}

	/// <summary>
	/// Refuses when the balance is too small. Otherwise it saves, then refreshes the main scene
	/// display if present.
	/// </summary>
	public bool UseDiamond(int diamond)
	{
		bool used = false;
		if (this.CheckDiamond(diamond))
		{
			this._defaultData.Diamond = this._defaultData.Diamond - diamond;
			this.SaveDefaultData();
			used = true;
			if (MainSceneUI.Instance != null)
			{
				MainSceneUI.Instance.UpdateDiamond();
			}
		}
		return used;
	}

	public bool UseStar(int star)
	{
		bool used = false;
		if (this.CheckStar(star))
		{
			this._defaultData.UsedStarCount += star;
			this.SaveDefaultData();
			used = true;
		}
		return used;
	}

    /// <summary>
    /// Never goes below 0. An unknown item is ignored. Nothing is saved here.
    /// </summary>
    public void UseItem(ItemID itemID)
	{
		if (this._defaultData.ItemCount.ContainsKey(itemID.ToString()) && 0 < this._defaultData.ItemCount[itemID.ToString()])
		{
			this._defaultData.ItemCount[itemID.ToString()]--;
		}
	}

	public delegate void LoginGameSparksDelegate(bool succeed);

	private delegate void RegistGameSparksDelegate(bool succeed, string deviceUserId);

	/// <summary>
	/// Init always calls this with loginSucceed true and forceUpdate false.
	/// </summary>
	public delegate void ResultLogin(bool loginSucceed, bool forceUpdate);

	/// <summary>
	/// Holds the general player record. Most scalars are kept in CodeStage AntiCheat obscured
	/// types, which hold their values encoded in memory, and are reached through the plain public
	/// properties below. An empty time string means the check has never run. A new profile starts
	/// with 50 diamonds.
	/// </summary>
	public class DefaultData
	{
		public bool CheckFacebookReward;

		public CharacterID CurrentBallID = CharacterID.Character_000;

		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _diamond = 50;

		private CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _newItemGot = false;

		private CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _itemModePlay = false;

		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _playDay = 0;

		private CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _isSecondWeekOver = false;

		private CodeStage.AntiCheat.ObscuredTypes.ObscuredString _checkDailyRewardTime = string.Empty;

        private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _usedBadgeCount = 0;

		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _usedStarCount = 0;

		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _acquiredBadgeCount = 0;

		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _acquiredStarCount = 0;

		private CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _bossDStage50Check = false;

		private CodeStage.AntiCheat.ObscuredTypes.ObscuredString _checkDailyAdRewardTime = string.Empty;

		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _rewardViewCount = 0;

		/// <summary>
		/// Keys are the view counts "1" to "10" as decimal strings. The value turns true once that
		/// view's reward is claimed.
		/// </summary>
		public Dictionary<string, bool> viewRewardDataList = new Dictionary<string, bool>();

		public Dictionary<string, bool> BossBuyAndPlay = new Dictionary<string, bool>();

        public Dictionary<string, int> ItemCount = new Dictionary<string, int>();

		public List<CharacterID> BallList = new List<CharacterID>();

		public List<ItemID> SelectedItem = new List<ItemID>();

		public List<SpecialItemID> SpecialItemList = new List<SpecialItemID>();

        public List<SpecialItemID> SelectedSpecialItemList = new List<SpecialItemID>();

        // 스테이지 가지고 있는 ID 리스트
        public List<int> haveStageList = new List<int>();

		public int Diamond
		{
			get
			{
				return (int)this._diamond;
			}
			set
			{
				this._diamond = value;
			}
		}

		public bool NewItemGot
		{
			get
			{
				return (bool)this._newItemGot;
			}
			set
			{
				this._newItemGot = value;
			}
		}

		public bool ItemModePlay
		{
			get
			{
				return (bool)this._itemModePlay;
			}
			set
			{
				this._itemModePlay = value;
			}
		}

		public int PlayDay
		{
			get
			{
				return (int)this._playDay;
			}
			set
			{
				this._playDay = value;
			}
		}

		public bool IsSecondWeekOver
		{
			get
			{
				return (bool)this._isSecondWeekOver;
			}
			set
			{
				this._isSecondWeekOver = value;
			}
		}

		public string CheckDailyRewardTime
		{
			get
			{
				return (string)this._checkDailyRewardTime;
			}
			set
			{
				this._checkDailyRewardTime = value;
			}
		}

		public int UsedBadgeCount
		{
			get
			{
				return (int)this._usedBadgeCount;
			}
			set
			{
				this._usedBadgeCount = value;
			}
		}

		public int UsedStarCount
		{
			get
			{
				return (int)this._usedStarCount;
			}
			set
			{
				this._usedStarCount = value;
			}
		}

		public int AcquiredBadgeCount
		{
			get
			{
				return (int)this._acquiredBadgeCount;
			}
			set
			{
				this._acquiredBadgeCount = value;
			}
		}

		public int AcquiredStarCount
		{
			get
			{
				return (int)this._acquiredStarCount;
			}
			set
			{
				this._acquiredStarCount = value;
			}
		}

		public bool BossDStage50Check
		{
			get
			{
				return (bool)this._bossDStage50Check;
			}
			set
			{
				this._bossDStage50Check = value;
			}
		}

		public string CheckDailyAdRewardTime
		{
			get
			{
				return (string)this._checkDailyAdRewardTime;
			}
			set
			{
				this._checkDailyAdRewardTime = value;
			}
		}

		public int RewardViewCount
		{
			get
			{
				return (int)this._rewardViewCount;
			}
			set
			{
				this._rewardViewCount = value;
			}
		}
	}

	/// <summary>
	/// The best values start at 1. The UserManager setters only replace a value with a larger one.
	/// </summary>
	public class ScoreData
	{
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _normalModeBestScore = 1;

		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _itemModeBestScore = 1;

		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _normalModeBestTurn = 1;

		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _itemModeBestTurn = 1;

		public int NormalModeBestScore
		{
			get
			{
				return (int)this._normalModeBestScore;
			}
			set
			{
				this._normalModeBestScore = value;
			}
		}

		public int ItemModeBestScore
		{
			get
			{
				return (int)this._itemModeBestScore;
			}
			set
			{
				this._itemModeBestScore = value;
			}
		}

		public int NormalModeBestTurn
		{
			get
			{
				return (int)this._normalModeBestTurn;
			}
			set
			{
				this._normalModeBestTurn = value;
			}
		}

		public int ItemModeBestTurn
		{
			get
			{
				return (int)this._itemModeBestTurn;
			}
			set
			{
				this._itemModeBestTurn = value;
			}
		}
	}

	/// <summary>
	/// Holds one entry per boss id. Every lookup takes the first match. A ClearShotCount of 0 means
	/// the boss has a score but is not cleared.
	/// </summary>
	public class BossClearData
	{
		public List<UserManager.BossClearData.BossStageData> DataList = new List<UserManager.BossClearData.BossStageData>();

		public class BossStageData
		{
			private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _bossNewID;

			private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _clearTime = 0;

			private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _clearShotCount = 0;

            private CodeStage.AntiCheat.ObscuredTypes.ObscuredLong _score = 0L;

			public int BossNewID
			{
				get
				{
					return (int)this._bossNewID;
				}
				set
				{
					this._bossNewID = value;
				}
			}

			public int ClearTime
			{
				get
				{
					return (int)this._clearTime;
				}
				set
				{
					this._clearTime = value;
				}
			}

			public int ClearShotCount
			{
				get
				{
					return (int)this._clearShotCount;
				}
				set
				{
					this._clearShotCount = value;
				}
			}

			public long Score
			{
				get
				{
					return (long)this._score;
				}
				set
                {
                    this._score = value;
				}
			}

			public BossStageData()
			{
			}
		}
	}
}
