// 유니티 레이어 번호 (ShotExpandLine 의 마스크 6145 = Default | Brick | Boss)
public enum Layers
{
	/// <summary>
	/// Must match the project's layer numbers, since masks are built from them.
	/// </summary>
	Bottom = 9,
	Blocking = 10,
	Brick = 11,
	Boss = 12
}
