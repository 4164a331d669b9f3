// 보스 스테이지 정보 (Resources/Datas/BossInfo/*.json 한 파일에 하나)
public class BossData
{
    public string Type;             // "A".."E"
    public int Number;              // 모드 안의 스테이지 번호 (1부터)
    public string Name;             // 스테이지 버튼 이름
    public string Name2;            // 게임 화면의 보스 이름
    public string IconName;         // Textures/BossStageIcon/<IconName>
    public float HP;
    public float MegaHP;
    public int StartBallCount;
    public int PlusBallCount;       // 공 아이템 하나가 주는 공 (PlusImage: 5, 10, 20 ... 90, 99)
    public int Turn;                // 주어진 턴 수
    public int LinkStage;           // 선이 이어지는 앞 스테이지의 BossID (0 = 없음)

    private string _objectName;

    public int BossID
    {
        get { return BossDataManager.GetBossID(Type, Number); }
    }

    // 스테이지 배치 리소스 이름 (Datas/Boss/<ObjectName>), "Boss"+Type 을 포함해야 함
    public string ObjectName
    {
        // D3 zero-pads Number to three digits, so Type "A" with Number 7 gives "BossA_007".
        // Numbers above 999 print in full.
        get { return _objectName ?? string.Format("Boss{0}_{1:D3}", Type, Number); }
        set { _objectName = value; }
    }

    // 클리어에 쓴 턴 수로 별 개수: 0 = 클리어 안 함, 주어진 턴의 1/3 이내 3개, 2/3 이내 2개, 그 밖 1개
    public int StarCount(int clearShotCount)
    {
        // Zero or a negative shot count means the stage was not cleared.
        if (0 >= clearShotCount)
        {
            return 0;
        }
        // Integer math with no rounding. With Turn 9, 1 to 3 shots give 3 stars, 4 to 6 give 2 and
        // 7 or more give 1.
        if (clearShotCount * 3 <= Turn)
        {
            return 3;
        }
        if (clearShotCount * 3 <= Turn * 2)
        {
            return 2;
        }
        return 1;
    }
}
