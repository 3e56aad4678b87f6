/// <summary>
/// The menus GameController opens, in the order of its menus array. NONE is the play screen, where
/// runs are played.
/// </summary>
public enum MenuType
{
	NONE,
	DEATH,
	LOOTBOX,
	WEAPONS,
	COINS,
	CHARACTERS
}
