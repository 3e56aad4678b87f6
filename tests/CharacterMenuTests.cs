/*
 * Drives the character carousel and the weapons menu. Scrolling shows each character with either a
 * price or a trophy count. Buying works only with enough coins, and a short balance opens the
 * coins menu. Playing the current character just closes the menu, while playing another one
 * reloads the Play level. Each time the weapons menu opens, it selects its first item again.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CharacterMenuTests : SceneTest
{
	GameObject characterMenu
	{
		get { return gc.menus [(int)MenuType.CHARACTERS]; }
	}

	/// <summary>
	/// The item at a fixed index is tracked while the carousel turns. Index 2 shows Joe at first
	/// and Cowboy after two scrolls, so the items are reused for other characters.
	/// </summary>
	MenuCharacter Entry (int index)
	{
		return characterMenu.GetComponent<ScrollBox3D> ().items [index].GetComponent<MenuCharacter> ();
	}

	[Fact]
	public void CarouselShowsEachEntryAndBuysWithCoins ()
	{
		gc.OpenCharacterMenu ();
		Engine.Run (Engine.frameTime);
		MenuCharacter cowboy = Entry (2);
		Assert.Equal ("Joe", cowboy.nameObj.text);
		Assert.True (cowboy.playButton.activeSelf);

		characterMenu.SendMessage ("Scroll", 1);
		characterMenu.SendMessage ("Scroll", 1);
		Assert.Equal ("Cowboy", cowboy.nameObj.text);
		Assert.True (cowboy.buyButton.activeSelf);
		Assert.Equal ("100", cowboy.priceObj.text);

		// Sets the balance to exactly 99, one short of the 100 price, so the purchase is refused
		// and the coins menu opens.
		GameData.AddCoins (99 - GameData.GetNumCoins ());
		cowboy.BuyPressed ();
		Assert.True (gc.menus [(int)MenuType.COINS].activeSelf);
		Assert.Equal (99, GameData.GetNumCoins ());
		Assert.False (GameData.IsCharacterUnlocked (CharacterType.JOE + 2));

		gc.OpenCharacterMenu ();
		characterMenu.SendMessage ("Scroll", 1);
		characterMenu.SendMessage ("Scroll", 1);
		// Adding 1 makes exactly 100, the price, so buying leaves 0 coins.
		GameData.AddCoins (1);
		Assert.Contains ("Sound chaching", Printed (cowboy.BuyPressed));
		Assert.Equal (0, GameData.GetNumCoins ());
		Assert.True (GameData.IsCharacterUnlocked (CharacterType.JOE + 2));
		Assert.True (cowboy.playButton.activeSelf);
		Assert.False (cowboy.buyButton.activeSelf);

		// Six more scrolls reach the wizard. It is a trophy character, so its label shows
		// collected trophies out of 10 instead of a price.
		for (int i = 0; i < 6; i++)
		{
			characterMenu.SendMessage ("Scroll", 1);
		}
		MenuCharacterTrophy wizard = characterMenu.GetComponent<ScrollBox3D> ().items [8].GetComponent<MenuCharacterTrophy> ();
		Assert.Equal (GameData.GetCharacterTrophiesCollected (CharacterType.WIZARD) + " / 10", wizard.priceObj.text);
		Assert.True (wizard.trophy.activeSelf);
		Assert.False (wizard.playButton.activeSelf);
		characterMenu.SendMessage ("Scroll", -1);
		Assert.False (wizard.trophy.activeSelf);
	}

	[Fact]
	public void PlayWithAnotherCharacterReloadsThePlayScene ()
	{
		gc.OpenCharacterMenu ();
		Entry (0).PlayPressed ();
		// Entry 0 is the current character, so playing it closes the menu without loading a level.
		// After one scroll to Bobby, playing reloads Play.
		Assert.DoesNotContain ("Loading level", Printed (characterMenu.GetComponent<CharacterMenuController> ().PlayPressed));
		Assert.True (gc.menus [(int)MenuType.NONE].activeSelf);

		gc.OpenCharacterMenu ();
		characterMenu.SendMessage ("Scroll", 1);
		Assert.Contains ("Loading level Play", Printed (characterMenu.GetComponent<CharacterMenuController> ().PlayPressed));
		Assert.Equal ((int)CharacterType.BOBBY, GameData.curCharacter);
		Assert.True (gc.menus [(int)MenuType.NONE].activeSelf);
	}

	/// <summary>
	/// Counts the OnSelected messages that the weapons menu sends to its first item.
	/// </summary>
	class SelectionCount : MonoBehaviour
	{
		public int selected;

		void OnSelected ()
		{
			selected++;
		}
	}

	[Fact]
	public void WeaponsMenuStartsAtTheFirstWeapon ()
	{
		ScrollBox3D weapons = gc.menus [(int)MenuType.WEAPONS].GetComponent<ScrollBox3D> ();
		SelectionCount first = weapons.items [0].AddComponent<SelectionCount> ();

		gc.OpenWeaponsMenu ();
		weapons.Scroll (1);
		gc.OpenWeaponsMenu ();

		// Two opens give two selections even with a scroll in between, so every open goes back to
		// the first weapon.
		Assert.Equal (2, first.selected);
	}
}
