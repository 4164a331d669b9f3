// 게임 모드 (보스 모드는 BossA 부터 연속, 이름은 BossDataManager 의 키와 같아야 함)
public enum ModeType
{
	None = 0,
	Normal,
	Item,
	Battle,
	BossA,
	BossB,
	BossC,
	BossD,
	BossE
}
