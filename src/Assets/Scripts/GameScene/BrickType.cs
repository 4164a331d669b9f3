// 이름 = BrickFactory 의 SpawnPool 프리팹 이름
public enum BrickType
{
	None = 0,
	Brick01G, Brick02G, Brick03G,
	Brick01B, Brick02B, Brick03B,
	Brick01BM, Brick02BM, Brick03BM
}
