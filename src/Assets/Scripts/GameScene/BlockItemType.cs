// 보스 스테이지 데이터(ScaleTypes)에 숫자로 저장됨: 0 = 기본
public enum BlockItemType
{
	/// <summary>
	/// Saved as numbers in stage data, so existing values must not be renumbered.
	/// </summary>
	OneByOne = 0,
	TwoByTwo = 1,
	TwoByThree = 2,
	ThreeByThree = 3,
	Figure = 4,
	Mega = 5
}
