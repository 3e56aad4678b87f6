/*
 * Holds the player's progress in static fields shared by the whole game and persists it in
 * PlayerPrefs. The component survives scene loads, and its first Start loads the saved values
 * once. Save writes every field and flushes them; it runs on quit, on pause, on a new top score
 * and on each character trophy. Weapon and character unlocks are trophy counts kept in itemLevel
 * and characters and compared against the constants below. Changes to coins, kills or weapon
 * trophies are not saved by their own methods, so they persist only on the next Save.
 */
using UnityEngine;

public class GameData : MonoBehaviour
{
	/// <summary>
	/// Weapon trophy goals; GetPickupLevel and IsDoneCollectingWeaponTrophy compare itemLevel
	/// entries against these.
	/// </summary>
	private const int pistolTrophiesNeeded = 5;
	private const int m16TrophiesNeeded = 8;
	private const int shotgunTrophiesNeeded = 10;
	private const int laserTrophiesNeeded = 14;
	private const int rocketTrophiesNeeded = 20;
	/// <summary>
	/// Trophy counts that unlock each trophy-gated character.
	/// </summary>
	private const int grannyTrophiesNeeded = 4;
	private const int hazmatTrophiesNeeded = 6;
	private const int firemanTrophiesNeeded = 6;
	private const int indyTrophiesNeeded = 8;
	private const int mountieTrophiesNeeded = 8;
	private const int wizTrophiesNeeded = 10;

	/// <summary>
	/// Kill counts at which IncrementKills unlocks the pistol and rifle achievements.
	/// </summary>
	private const int pistolKillsAchievementGoal = 50;
	private const int m16KillsAchievementGoal = 100;

	public static GameState gameState;

	// Game state data
	private static int numCoins = 0;
	/// <summary>
	/// Indexed by UpgradeItemType and saved as "pu&lt;name&gt;Level".
	/// </summary>
	private static int[] itemLevel = new int[(int)UpgradeItemType.COUNT];
	/// <summary>
	/// Per-character value, saved as "character&lt;name&gt;": for the trophy-gated characters it is
	/// the number of trophies collected, and for the others any value above zero means unlocked.
	/// </summary>
	private static int[] characters = new int[(int)CharacterType.COUNT];
	public static int curCharacter = 0;
	public static int firstCrateDone = 0;
	private static int tutorialDone = 0;
	private static int topScore = 0;
	private static int currentScore = 0;

	public static int hasDoneTutorial = 0;
	public static int numSessions = 0;
	public static int tappedRateUs = 0;
	public static int numLootBoxesOpened = 0;
	public static int soundOff = 0;
	public static int lowQualityMode = 0;

	// Weapon kills
	private static int pistolKills = 0;
	private static int m16Kills = 0;
	private static int shotgunKills = 0;
	private static int laserKills = 0;
	private static int RPGKills = 0;
	private static int chainsawKills = 0;

	/// <summary>
	/// Static, so it stays true across scene loads and any later copy of this component skips
	/// loading.
	/// </summary>
	private static bool beenStarted = false;

	void Awake ()
	{
		Application.targetFrameRate = 60;

		// Keeps the object across scene loads, so OnApplicationPause and OnApplicationQuit still
		// save after the scene changes.
		DontDestroyOnLoad (gameObject);
	}

	// Use this for initialization
	void Start ()
	{
		if (!beenStarted)
		{
			beenStarted = true;
			// JOE and BOBBY start at 1 so they are unlocked on a fresh install; saved values
			// loaded next override this.
			characters [(int)CharacterType.JOE] = characters [(int)CharacterType.BOBBY] = 1;
			LoadGameData ();
			// Incremented after loading, so it becomes the saved count plus one; it is written at
			// the next Save.
			numSessions++;
		}
	}

	public static int GetScore ()
	{
		return currentScore;
	}

	public static void SetScore (int score)
	{
		currentScore = score;
	}

	public static int GetTopScore ()
	{
		return topScore;
	}

	/// <summary>
	/// Only a score above topScore is stored, saved at once and posted; the result tells whether it
	/// was a new top score.
	/// </summary>
	public static bool SubmitScore (int score)
	{
		if (score > topScore)
		{
			topScore = score;
			Save ();

			GameServiceManager.Instance.PostTopScore (topScore, false);

			return true;
		}

		return false;
	}

	public static bool IsTutorialDone ()
	{
		return (tutorialDone == 1);
	}

	public static void SetTutorialDone ()
	{
		tutorialDone = 1;
	}

	public static bool IsCharacterUnlocked (CharacterType type)
	{
		switch (type)
		{
		case CharacterType.GRANNY:
			// Unlocked only when the count equals the goal exactly, e.g. 4 for GRANNY; 3 or 5
			// trophies both give false.
			return (characters [(int)type] == grannyTrophiesNeeded);
		case CharacterType.FIREMAN:
			return (characters [(int)type] == firemanTrophiesNeeded);
		case CharacterType.HAZMAT:
			return (characters [(int)type] == hazmatTrophiesNeeded);
		case CharacterType.INDY:
			return (characters [(int)type] == indyTrophiesNeeded);
		case CharacterType.MOUNTIE:
			return (characters [(int)type] == mountieTrophiesNeeded);
		case CharacterType.WIZARD:
			return (characters [(int)type] == wizTrophiesNeeded);
		}

		// Characters without a trophy goal count as unlocked when their value is above zero.
		return (characters [(int)type] > 0);
	}

	public static void UnlockCharacter (CharacterType type)
	{
		// Each call adds one trophy for the type; the character counts as unlocked once its count
		// reaches the goal.
		characters [(int)type]++;

		// The MOUNTIE achievement is checked after every call, not only when MOUNTIE was the type
		// passed.
		if (IsCharacterUnlocked (CharacterType.MOUNTIE))
		{
			GameServiceManager.Instance.UnlockAchievement (AchievementType.MOUNTIE);
		}

		Save ();
	}

	public static int GetCharacterTrophiesCollected (CharacterType type)
	{
		if (type < CharacterType.GRANNY || type > CharacterType.WIZARD)
		{
			// Logs for types outside GRANNY..WIZARD in enum order, but still returns the stored
			// value.
			Debug.Log ("WIZZZZ: Wrong type for this funciton");
		}

		return characters [(int)type];
	}

	public static int GetCharacterTrophiesNeeded (CharacterType type)
	{
		if (type == CharacterType.GRANNY)
		{
			return grannyTrophiesNeeded;
		}
		else if (type == CharacterType.FIREMAN)
		{
			return firemanTrophiesNeeded;
		}
		else if (type == CharacterType.HAZMAT)
		{
			return hazmatTrophiesNeeded;
		}
		else if (type == CharacterType.INDY)
		{
			return indyTrophiesNeeded;
		}
		else if (type == CharacterType.MOUNTIE)
		{
			return mountieTrophiesNeeded;
		}
		else if (type == CharacterType.WIZARD)
		{
			return wizTrophiesNeeded;
		}
		else
		{
			Debug.Log ("WIZZZZ: Wrong type for this funciton");
		}

		// -1 marks a type without a trophy goal.
		return -1;
	}

	public static int GetPickupLevel (UpgradeItemType type)
	{

		switch (type)
		{
		case UpgradeItemType.PISTOL:
			// For the five weapons the level is 1 only when the trophy count equals the goal, e.g.
			// 5 for PISTOL; 4 or 6 give 0.
			return ((itemLevel [(int)type] == pistolTrophiesNeeded) ? 1 : 0);
		case UpgradeItemType.M16:
			return ((itemLevel [(int)type] == m16TrophiesNeeded) ? 1 : 0);
		case UpgradeItemType.SHOTGUN:
			return ((itemLevel [(int)type] == shotgunTrophiesNeeded) ? 1 : 0);
		case UpgradeItemType.LASER:
			return ((itemLevel [(int)type] == laserTrophiesNeeded) ? 1 : 0);
		case UpgradeItemType.ROCKET:
			return ((itemLevel [(int)type] == rocketTrophiesNeeded) ? 1 : 0);
		}

		// Other item types return their stored level directly.
		return itemLevel [(int)type];
	}

	public static int GetWeaponTrophiesCollected (UpgradeItemType type)
	{
		// Only the lower bound is checked; the count is returned either way.
		if (type < UpgradeItemType.PISTOL)
		{
			Debug.Log ("WIZZZZ: Wrong type for this funciton");
		}

		return itemLevel [(int)type];
	}

	public static int GetWeaponTrophiesNeeded (UpgradeItemType type)
	{
		if (type == UpgradeItemType.PISTOL)
		{
			return pistolTrophiesNeeded;
		}
		else if (type == UpgradeItemType.M16)
		{
			return m16TrophiesNeeded;
		}
		else if (type == UpgradeItemType.SHOTGUN)
		{
			return shotgunTrophiesNeeded;
		}
		else if (type == UpgradeItemType.LASER)
		{
			return laserTrophiesNeeded;
		}
		else if (type == UpgradeItemType.ROCKET)
		{
			return rocketTrophiesNeeded;
		}
		else
		{
			Debug.Log ("WIZZZZ: Wrong type for this funciton");
		}

		return -1;
	}

	public static bool IsDoneCollectingWeaponTrophy (UpgradeItemType type)
	{
		switch (type)
		{
		case UpgradeItemType.PISTOL:
			// Unlike GetPickupLevel these use >=, so a count past the goal still reports done.
			return (itemLevel [(int)type] >= pistolTrophiesNeeded);
		case UpgradeItemType.M16:
			return (itemLevel [(int)type] >= m16TrophiesNeeded);
		case UpgradeItemType.SHOTGUN:
			return (itemLevel [(int)type] >= shotgunTrophiesNeeded);
		case UpgradeItemType.LASER:
			return (itemLevel [(int)type] >= laserTrophiesNeeded);
		case UpgradeItemType.ROCKET:
			return (itemLevel [(int)type] >= rocketTrophiesNeeded);
		}

		Debug.Log ("WIZZZZ: Wrong type for this funciton");

		return false;
	}

	public static void IncreasePickupLevel (UpgradeItemType type)
	{
		itemLevel [(int)type]++;
	}

	public static int GetNumCoins ()
	{
		return numCoins;
	}

	public static void AddCoins (int num)
	{
		numCoins += num;
	}

	static void LoadGameData ()
	{
		// Concatenating the enum writes its name, so keys look like "puPISTOLLevel"; a renamed
		// member no longer finds its saved value.
		for (UpgradeItemType i = 0; i < UpgradeItemType.COUNT; i++)
		{
			if (PlayerPrefs.HasKey ("pu" + i + "Level"))
			{
				itemLevel [(int)i] = PlayerPrefs.GetInt ("pu" + i + "Level");
			}
		}

		for (CharacterType i = 0; i < CharacterType.COUNT; i++)
		{
			if (PlayerPrefs.HasKey ("character" + i))
			{
				characters [(int)i] = PlayerPrefs.GetInt ("character" + i);
			}
		}

		if (PlayerPrefs.HasKey ("curCharacter"))
		{
			curCharacter = PlayerPrefs.GetInt ("curCharacter");
		}

		if (PlayerPrefs.HasKey ("numCoins"))
		{
			numCoins = PlayerPrefs.GetInt ("numCoins");
		}

		if (PlayerPrefs.HasKey ("firstCrateDone"))
		{
			firstCrateDone = PlayerPrefs.GetInt ("firstCrateDone");
		}

		if (PlayerPrefs.HasKey ("tutorialDone"))
		{
			tutorialDone = PlayerPrefs.GetInt ("tutorialDone");
		}

		if (PlayerPrefs.HasKey ("topScore"))
		{
			topScore = PlayerPrefs.GetInt ("topScore");
		}

		if (PlayerPrefs.HasKey ("hasDoneTutorial"))
		{
			hasDoneTutorial = PlayerPrefs.GetInt ("hasDoneTutorial");
		}

		if (PlayerPrefs.HasKey ("numSessions"))
		{
			numSessions = PlayerPrefs.GetInt ("numSessions");
		}

		if (PlayerPrefs.HasKey ("tappedRateUs"))
		{
			tappedRateUs = PlayerPrefs.GetInt ("tappedRateUs");
		}

		if (PlayerPrefs.HasKey ("numLootBoxesOpened"))
		{
			numLootBoxesOpened = PlayerPrefs.GetInt ("numLootBoxesOpened");
		}

		if (PlayerPrefs.HasKey ("soundOff"))
		{
			soundOff = PlayerPrefs.GetInt ("soundOff");
		}

		if (PlayerPrefs.HasKey ("lowQualityMode"))
		{
			lowQualityMode = PlayerPrefs.GetInt ("lowQualityMode");
		}
		else
		{
			// No saved setting means there is nothing to restore, so the default is chosen from
			// device memory.
			SetDefaultQualityMode ();
		}

		if (PlayerPrefs.HasKey ("pistolKills"))
		{
			pistolKills = PlayerPrefs.GetInt ("pistolKills");
		}

		if (PlayerPrefs.HasKey ("m16Kills"))
		{
			m16Kills = PlayerPrefs.GetInt ("m16Kills");
		}

		if (PlayerPrefs.HasKey ("shotgunKills"))
		{
			shotgunKills = PlayerPrefs.GetInt ("shotgunKills");
		}

		if (PlayerPrefs.HasKey ("laserKills"))
		{
			laserKills = PlayerPrefs.GetInt ("laserKills");
		}

		if (PlayerPrefs.HasKey ("RPGKills"))
		{
			RPGKills = PlayerPrefs.GetInt ("RPGKills");
		}

		if (PlayerPrefs.HasKey ("chainsawKills"))
		{
			chainsawKills = PlayerPrefs.GetInt ("chainsawKills");
		}
	}

	static void SaveGameData ()
	{
		for (UpgradeItemType i = 0; i < UpgradeItemType.COUNT; i++)
		{
			// Keys must match LoadGameData exactly, including the enum names in "pu<name>Level"
			// and "character<name>".
			PlayerPrefs.SetInt ("pu" + i + "Level", itemLevel [(int)i]);
		}

		for (CharacterType i = 0; i < CharacterType.COUNT; i++)
		{
			PlayerPrefs.SetInt ("character" + i, characters [(int)i]);
		}

		PlayerPrefs.SetInt ("curCharacter", curCharacter);
		PlayerPrefs.SetInt ("numCoins", numCoins);
		PlayerPrefs.SetInt ("firstCrateDone", firstCrateDone);
		PlayerPrefs.SetInt ("tutorialDone", tutorialDone);
		PlayerPrefs.SetInt ("topScore", topScore);

		PlayerPrefs.SetInt ("hasDoneTutorial", hasDoneTutorial);
		PlayerPrefs.SetInt ("numSessions", numSessions);
		PlayerPrefs.SetInt ("tappedRateUs", tappedRateUs);
		PlayerPrefs.SetInt ("numLootBoxesOpened", numLootBoxesOpened);
		PlayerPrefs.SetInt ("soundOff", soundOff);
		PlayerPrefs.SetInt ("lowQualityMode", lowQualityMode);

		PlayerPrefs.SetInt ("pistolKills", pistolKills);
		PlayerPrefs.SetInt ("m16Kills", m16Kills);
		PlayerPrefs.SetInt ("shotgunKills", shotgunKills);
		PlayerPrefs.SetInt ("laserKills", laserKills);
		PlayerPrefs.SetInt ("RPGKills", RPGKills);
		PlayerPrefs.SetInt ("chainsawKills", chainsawKills);

	}

	public static void IncrementKills (WeaponType weaponType)
	{
		switch (weaponType)
		{
		case WeaponType.Pistol:

			pistolKills++;

			// Compared with ==, so the achievement call happens once, on the kill that reaches 50.
			if (pistolKills == pistolKillsAchievementGoal)
			{
				GameServiceManager.Instance.UnlockAchievement (AchievementType.PISTOL);
			}

			break;
		case WeaponType.M16:

			m16Kills++;

			if (m16Kills == m16KillsAchievementGoal)
			{
				GameServiceManager.Instance.UnlockAchievement (AchievementType.RIFLE);
			}

			break;
		case WeaponType.Shotgun:

			shotgunKills++;

			break;
		case WeaponType.Laser:

			laserKills++;

			break;
		case WeaponType.RPG:

			RPGKills++;

			break;
		case WeaponType.Chainsaw:

			chainsawKills++;

			break;
		}
	}

	void OnApplicationQuit ()
	{
		Save ();
	}

	void OnApplicationPause (bool isPaused)
	{
		// The beenStarted check keeps a pause before loading from saving the default values over
		// the stored ones.
		if (isPaused && beenStarted)
		{
			Save ();
		}
	}

	private static void SetDefaultQualityMode ()
	{
		// SystemInfo reports memory in megabytes: a device with 1024 MB of system memory, or under
		// 213 MB of graphics memory, gets low quality.
		if (SystemInfo.graphicsMemorySize < minimumGraphicsMemory || SystemInfo.systemMemorySize < minimumSystemMemory)
		{
			lowQualityMode = 1;
		}
		else
		{
			lowQualityMode = 0;
		}

		Debug.Log ("Default graphics quality set to " + (lowQualityMode == 0 ? "high" : "low") + " for Android device");
	}

	private const int minimumGraphicsMemory = 213;
	private const int minimumSystemMemory = 2048;

	public static void Save ()
	{
		SaveGameData ();
		// SaveGameData only sets the values; PlayerPrefs.Save writes them to disk.
		PlayerPrefs.Save ();
	}
}
