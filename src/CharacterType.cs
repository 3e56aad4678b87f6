/// <summary>
/// Indexes GameData's characters. Slots 2..28 hold the characters bought with coins; 29..34 are
/// unlocked by crate trophies and 35..39 are bought in the store.
/// </summary>
public enum CharacterType
{
	JOE,
	BOBBY,
	GRANNY = 29,
	FIREMAN,
	HAZMAT,
	INDY,
	MOUNTIE,
	WIZARD,
	MONEY = 35,
	RAMBO,
	JASON,
	TRUCKER,
	ROBOT,
	COUNT
}
