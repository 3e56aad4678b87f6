using UnityEngine;

/// <summary>
/// Opens the menus one at a time and remembers which one was showing before, so a menu can go back
/// to where it was opened from.
/// </summary>
public class GameController : MonoBehaviour
{
	/// <summary>
	/// The menu that was showing when the current one opened; NONE after a run.
	/// </summary>
	public static MenuType lastMenuType = MenuType.NONE;

	/// <summary>
	/// Indexed by MenuType; NONE is the play menu.
	/// </summary>
	public GameObject[] menus;

	private static GameController gameController;
	private MenuType curMenuType = MenuType.NONE;

	void Awake ()
	{
		gameController = this;
	}

	public static GameController GetGameController ()
	{
		return gameController;
	}

	/// <summary>
	/// The Play scene was reloaded before this call when the character changed.
	/// </summary>
	public void OpenPlayMenu (bool newCharacter)
	{
		ShowMenu (MenuType.NONE);
	}

	public void OpenCoinsMenu ()
	{
		ShowMenu (MenuType.COINS);
	}

	public void OpenCharacterMenu ()
	{
		ShowMenu (MenuType.CHARACTERS).GetComponent<CharacterMenuController> ().Open ();
	}

	public void OpenWeaponsMenu ()
	{
		ShowMenu (MenuType.WEAPONS).GetComponent<WeaponMenuController> ().Open ();
	}

	public void OpenDeathMenu ()
	{
		ShowMenu (MenuType.DEATH).GetComponent<DeathMenuController> ().Open (lastMenuType);
	}

	public void OpenLootBoxMenu ()
	{
		ShowMenu (MenuType.LOOTBOX).GetComponent<LootBoxMenuController> ().Open ();
	}

	private GameObject ShowMenu (MenuType menuType)
	{
		lastMenuType = curMenuType;
		menus [(int)curMenuType].SetActive (false);
		curMenuType = menuType;
		menus [(int)curMenuType].SetActive (true);

		return menus [(int)curMenuType];
	}

	public static void ScheduleNotification (string message, int seconds)
	{
		SA_Singleton<UM_NotificationController>.instance.ScheduleLocalNotification (message, seconds);
	}
}
