/// <summary>
/// Indexes GameData's itemLevel; the weapon trophies are crate slots 1..5 (slot + 3).
/// </summary>
public enum UpgradeItemType
{
	PISTOL = 4,
	M16,
	SHOTGUN,
	LASER,
	ROCKET,
	COUNT
}
