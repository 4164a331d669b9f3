/*
 * Rewards keyed by an int, each holding a list of items, a diamond count and an optional ball
 * (None by default).
 */
using System.Collections.Generic;

public class DailyRewardData
{
	public Dictionary<int, DailyRewardData.Reward> DayReward;

	public class Reward
	{
		public List<ItemID> RewardItems = new List<ItemID>();

		public int DiamondCount;

		public CharacterID RewardBall = CharacterID.None;
	}
}
