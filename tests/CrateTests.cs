/*
 * Opens loot crates from the death and weapons menus through the loot box menu's messages. It
 * checks the reward's name, its coins or trophy counts, and the cooldown timer. It also checks the
 * reminders that opening the box schedules. The first crate always gives 100 coins, and later
 * crates give coins or a trophy that is still being collected. The cooldown is read from the saved
 * prefs, so it survives a reload of the prefs file.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CrateTests : SceneTest
{
	/// <summary>
	/// Reward names by loot slot: slot 0 is coins, slots 1 to 5 are weapon items, and slot 6 and
	/// later are trophy characters.
	/// </summary>
	static readonly string[] itemNames = { "", "Magnum Round", "M16 Clip", "Shotgun Shells", "Laser Power Cell", "Rocket",
		"Walker", "Flame", "Biohazard Sign", "Golden Chalice", "Maple Leaf", "Broomstick" };

	/// <summary>
	/// Its pending list holds the reminders scheduled as the loot box menu opens.
	/// </summary>
	UM_NotificationController notifications = SA_Singleton<UM_NotificationController>.instance;

	void TapCrate ()
	{
		gc.menus [(int)MenuType.LOOTBOX].SendMessage ("OpenLootBox");
	}

	// Taps the crate, lets the open animation's events give the loot, and returns the reward's slot.
	int OpenCrate ()
	{
		TapCrate ();
		Engine.Run (2);
		// Returns -1 if no reward slot turned active.
		return Array.FindIndex (lootBox.items, item => item.activeSelf);
	}

	[Fact]
	public void FirstCrateFromTheDeathScreenGivesCoinsThenStartsTheCooldown ()
	{
		GameData.firstCrateDone = 0;
		GameData.numLootBoxesOpened = 0;
		death.rewardTimer.SetTimerMinutes (0);
		DieAfterRun ();
		int coins = GameData.GetNumCoins ();

		// The first crate needs two taps, with time between them, before it gives its reward. A
		// third tap closes the box.
		death.OpenLootBox ();
		TapCrate ();
		Engine.Run (1.2f);
		TapCrate ();
		Engine.Run (1);

		Assert.Equal ("100 Coins", lootBox.itemName.text);
		Assert.Equal (coins + 100, GameData.GetNumCoins ());
		Assert.Equal (1, GameData.firstCrateDone);

		TapCrate ();
		Engine.Run (1);

		Assert.False (gc.menus [(int)MenuType.LOOTBOX].activeSelf);
		Assert.True (gc.menus [(int)MenuType.DEATH].activeSelf);
		Assert.False (death.rewardTimer.IsTimerUp ());
		// After the first crate, the reminders fall at 3 minutes, one day and one week.
		Assert.Equal (new[] { 180, 86400, 604800 }, notifications.pending.Select (n => n.seconds));
		Assert.False (death.lootBoxButton.activeSelf);
		Assert.StartsWith ("FREE" + Environment.NewLine + "LOOT" + Environment.NewLine + "IN" + Environment.NewLine + "00:0", death.offerRText.text);
	}

	[Fact]
	public void CooldownGrowsWithTheCratesOpened ()
	{
		// Cooldown in minutes for 0 to 6 crates already opened. It stays at 360, six hours, from
		// the sixth crate on.
		int[] minutes = { 3, 6, 30, 60, 180, 360, 360 };
		for (int i = 0; i < minutes.Length; i++)
		{
			GameData.numLootBoxesOpened = i;
			death.Open (MenuType.LOOTBOX);

			// Only the first reminder follows the cooldown, and 3 reminders are pending each time.
			Assert.Equal (minutes [i] * 60, notifications.pending [0].seconds);
			Assert.Equal (3, notifications.pending.Count);
		}
	}

	[Fact]
	public void LaterCratesGiveCoinsOrAnUnfinishedTrophy ()
	{
		GameData.firstCrateDone = 1;
		for (int i = 0; i < 12; i++)
		{
			gc.OpenLootBoxMenu ();
			int coins = GameData.GetNumCoins ();
			int slot = OpenCrate ();

			if (slot == 0)
			{
				int given = GameData.GetNumCoins () - coins;
				Assert.Contains (given, new[] { 50, 60, 70, 80, 90, 100, 110 });
				Assert.Equal (given + " Coins", lootBox.itemName.text);
			}
			else if (slot < 6)
			{
				// Slots 1 to 5 map to weapon types by adding 3; for example, slot 1 is weapon type
				// 4.
				UpgradeItemType weapon = (UpgradeItemType)(slot + 3);
				Assert.True (GameData.GetWeaponTrophiesCollected (weapon) <= GameData.GetWeaponTrophiesNeeded (weapon));
				Assert.Equal (GameData.GetWeaponTrophiesCollected (weapon) + "/" + GameData.GetWeaponTrophiesNeeded (weapon), lootBox.trophyCount.text);
				Assert.Equal (itemNames [slot], lootBox.itemName.text);
			}
			else
			{
				// Slots from 6 on map to character values from 29; for example, slot 8 is
				// character 31.
				CharacterType character = (CharacterType)(slot - 6 + 29);
				Assert.Equal (GameData.GetCharacterTrophiesCollected (character) + "/" + GameData.GetCharacterTrophiesNeeded (character), lootBox.trophyCount.text);
				Assert.Equal (itemNames [slot], lootBox.itemName.text);
			}
			Assert.NotEqual (-1, slot);
			Assert.True (slot == 0 || lootBox.description.text.Length > 0);
			gc.OpenPlayMenu (false);
		}
	}

	[Fact]
	public void CrateOpenedFromTheWeaponsMenuGoesBackThere ()
	{
		gc.OpenWeaponsMenu ();
		gc.OpenLootBoxMenu ();
		OpenCrate ();
		TapCrate ();
		Engine.Run (1);

		Assert.True (gc.menus [(int)MenuType.WEAPONS].activeSelf);
		Assert.False (gc.menus [(int)MenuType.DEATH].activeSelf);
	}

	[Fact]
	public void CooldownRunsOnTheClockAndIsKeptAcrossARestart ()
	{
		SampleTimerWiz timer = death.rewardTimer;
		// A prefs file that was never written gives a timer that is already up.
		PlayerPrefs.file = Path.Combine (Path.GetDirectoryName (prefsFile), "never-set.txt");
		Assert.True (timer.IsTimerUp ());

		timer.SetTimerMinutes (3);
		// Setting the same file again rereads it from disk, so the 3-minute wait must have been
		// saved, not only held in memory.
		PlayerPrefs.file = PlayerPrefs.file;

		Assert.False (timer.IsTimerUp ());
		// Just after setting 3 minutes, the time left reads 00:02:xx or 00:03:xx.
		Assert.Matches ("^00:0[23]:[0-5][0-9]$", timer.GetTimeLeftString ());

		timer.SetTimerMinutes (0);
		Assert.True (timer.IsTimerUp ());
		Assert.Equal ("00:00:00", timer.GetTimeLeftString ());
	}
}
