// Play_Warning 데이터: WallController 는 (int) 로 읽음, 0 = 위험 없음
public enum TouchState
{
	/// <summary>
	/// Keep this at 0, because WallController reads the (int) value.
	/// </summary>
	Normal = 0,
	Warning = 1
}
