/*
 * Holds the fixed table of balls. The constructor registers fifteen entries with name,
 * description, price and currency, and GetData looks them up by ID. Icon and prefab names are
 * derived from the ID rather than passed in.
 */
using System.Collections.Generic;

public class CharacterDataManager
{
	/// <summary>
	/// Created by the static initializer, so the table is filled before the class is first used.
	/// </summary>
	public static CharacterDataManager Instance = new CharacterDataManager();

	private Dictionary<CharacterID, CharacterData> _dataDic = new Dictionary<CharacterID, CharacterData>();

	public CharacterDataManager()
	{
		this.AddData(CharacterID.Character_000, "Basic Ball", "The ball you start with.", 0, MoneyType.None);
		this.AddData(CharacterID.Character_001, "Glow Ball", "A softly glowing ball.", 10, MoneyType.Diamond);
		this.AddData(CharacterID.Character_002, "Twin Ball", "Shoots along two rotating guide lines.", 30, MoneyType.Diamond);
		this.AddData(CharacterID.Character_003, "Star Ball", "A gift for playing seven days.", 20, MoneyType.Diamond);
		this.AddData(CharacterID.Character_004, "Fire Ball", "Leaves a trail of flame.", 15, MoneyType.Diamond);
		this.AddData(CharacterID.Character_005, "Ice Ball", "Cool and crisp.", 15, MoneyType.Diamond);
		this.AddData(CharacterID.Character_006, "Leaf Ball", "Light as a leaf.", 15, MoneyType.Diamond);
		this.AddData(CharacterID.Character_007, "Moon Ball", "Shines in the dark.", 20, MoneyType.Diamond);
		this.AddData(CharacterID.Character_008, "Sun Ball", "Bright and warm.", 20, MoneyType.Diamond);
		this.AddData(CharacterID.Character_009, "Badge Ball", "For boss hunters.", 10, MoneyType.Badge);
		this.AddData(CharacterID.Character_010, "Comet Ball", "For star collectors.", 15, MoneyType.Star);
		this.AddData(CharacterID.Character_011, "Neon Ball", "From item pack 1.", 50, MoneyType.Diamond);
		this.AddData(CharacterID.Character_012, "Prism Ball", "From item pack 2.", 80, MoneyType.Diamond);
		this.AddData(CharacterID.Character_013, "Rainbow Ball", "Changes its colours as it flies.", 30, MoneyType.Badge);
		this.AddData(CharacterID.Character_014, "Galaxy Ball", "Carries little stars around it.", 30, MoneyType.Star);
	}

	private void AddData(CharacterID characterID, string name, string content, int price, MoneyType moneyType)
	{
		// Strips the 10-character "Character_" prefix: "Character_007" gives "007", then IconName
		// "Icon_Ball_007" and ObjectName "Character_007". Every ID passed here must carry that
		// prefix; None would make Substring throw.
		string number = characterID.ToString().Substring("Character_".Length);
		// Dictionary.Add throws on a repeated ID, so each ID may be added only once.
		this._dataDic.Add(characterID, new CharacterData()
		{
			CharacterID = characterID,
			Name = name,
			Content = content,
			IconName = "Icon_Ball_" + number,
			ObjectName = characterID.ToString(),
			Price = price,
			MoneyType = moneyType
		});
	}

	public CharacterData GetData(CharacterID characterID)
	{
		// TryGetValue leaves data null on a miss, so None or any unregistered ID returns null.
		CharacterData data = null;
		this._dataDic.TryGetValue(characterID, out data);
		return data;
	}
}
