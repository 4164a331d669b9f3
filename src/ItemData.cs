// 아이템 정보. Name/Content 는 따로 정하지 않으면 TextManager 에서 (현재 언어로) 읽음
public class ItemData
{
    public ItemID ItemID;
    public bool bOpen;
    public int Price;
    public int BuyCount;
    public int EnableTurnCount;
    public float CoolTime;
    public bool TurnReadyUse;
    public bool BallShotUse;
    public string IconName;
    public string ButtonName;
    public bool EquipEnable;
    public int RandomRate;
    /// <summary>
    /// These text ids are looked up in TextManager for Name when no name has been set, and always
    /// for Content.
    /// </summary>
    public TextManager.Text NameTextIndex;
    public TextManager.Text ContentTextIndex;

    private string _name;

    public string Name
    {
        // Only null falls back to TextManager, so any set string, even an empty one, overrides the
        // lookup; setting null restores it.
        get { return _name ?? TextManager.Instance.GetText(NameTextIndex); }
        set { _name = value; }
    }

    public string Content
    {
        get { return TextManager.Instance.GetText(ContentTextIndex); }
    }
}
