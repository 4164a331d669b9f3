/// <summary>
/// Five special item kinds, numbered from zero in declared order.
/// </summary>
public enum SpecialItemID
{
	Guide,
	Wall,
	Brick,
	ItemPack1,
	ItemPack2
}
