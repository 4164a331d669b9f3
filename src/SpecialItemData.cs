/// <summary>
/// Inspector-set shop entry for a special item: its ID, name, description and price.
/// </summary>
[System.Serializable]
public class SpecialItemData
{
    public SpecialItemID SpecialItemID;
    public string Name;
    public string Content;
    public int Price;
}
