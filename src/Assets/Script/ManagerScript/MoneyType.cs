/// <summary>
/// Currency kinds; None is zero, so an unset value means no currency.
/// </summary>
public enum MoneyType
{
	None = 0,
	Diamond,
	Badge,
	Star
}
