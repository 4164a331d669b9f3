/// <summary>
/// Ball IDs: None is 0, followed by fifteen characters, all of which are registered in
/// CharacterDataManager.
/// </summary>
public enum CharacterID
{
	None = 0,
	Character_000, Character_001, Character_002, Character_003, Character_004,
	Character_005, Character_006, Character_007, Character_008, Character_009,
	Character_010, Character_011, Character_012, Character_013, Character_014
}
