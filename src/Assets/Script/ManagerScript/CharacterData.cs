// 공(캐릭터) 정보. 프리팹 = Resources/Prefabs/Characters/<ObjectName>, 아이콘 = Textures/Icons/<IconName>
public class CharacterData
{
	public CharacterID CharacterID;

	public string Name;

	public string Content;

	public string IconName;

	public string ObjectName;

	public int Price;

	public MoneyType MoneyType;
}
