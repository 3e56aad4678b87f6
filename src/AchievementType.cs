/// <summary>
/// The tests find these in the services' unlocked list, with at most one entry each.
/// </summary>
public enum AchievementType
{
	PISTOL,
	RIFLE,
	MOUNTIE
}
