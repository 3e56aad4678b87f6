/// <summary>
/// Names six weapons in order, from Pistol to Chainsaw.
/// </summary>
public enum WeaponType
{
	Pistol,
	M16,
	Shotgun,
	Laser,
	RPG,
	Chainsaw
}
