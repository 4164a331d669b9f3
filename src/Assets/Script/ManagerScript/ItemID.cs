/// <summary>
/// Item IDs, with None as 0 and the rest numbered in order.
/// </summary>
public enum ItemID
{
	None = 0,
	ItemA,
	ItemB,
	ItemC,
	ItemD,
	ItemE,
	ItemF,
	ItemRandomBox,
	Diamond,
	Ball,
	BossStageLife
}
