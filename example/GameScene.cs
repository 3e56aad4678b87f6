/*
 * Creates every scene object in code with the Make, Add, Label and Anim helpers, sets the fields
 * that connect components, and returns the GameController. Death, Crate, Weapons and Characters
 * each build one menu and return its root, and Build stores those roots in gc.menus. Program.cs
 * calls Build before Engine.Load, so the SetActive calls here start no Awake or OnEnable. Load
 * then wakes only the objects that are still active.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the game's scene file holds: its objects, their components and the fields wired between
/// them. The menus start hidden, in a run.
/// </summary>
public static class GameScene
{
	public static GameController Build ()
	{
		Add<GameData> ("GameData");

		SoundsManager sounds = Add<SoundsManager> ("SoundsManager");
		sounds.gameObject.AddComponent<AudioSource> ();
		// The clip order must follow SoundType, because SoundsManager.PlaySound indexes this array
		// by (int)type.
		sounds.clips = new[] { Sound ("flick"), Sound ("chaching"), Sound ("swish") };

		// A null parent makes Coins a root object, and CoinText shares that object with the
		// label's Text.
		CoinText coinText = Label ("Coins", null).gameObject.AddComponent<CoinText> ();
		coinText.gameObject.AddComponent<AudioSource> ();
		coinText.coinSound = Sound ("coins");
		// PlusCoins is a child of Coins, so it is active only while the counter is active.
		coinText.plusCoins = Label ("PlusCoins", coinText.gameObject).gameObject.AddComponent<PlusCoins> ();
		coinText.plusCoins.gameObject.AddComponent<Animation> ().clip = Clip ("plusCoinsAnim");

		GameController gc = Add<GameController> ("GameController");
		GameObject playMenu = Label ("PlayMenu", null, "TAP TO PLAY").gameObject;
		GameObject coinsMenu = Label ("CoinsMenu", null, "COIN STORE").gameObject;
		// The order must follow MenuType (NONE, DEATH, LOOTBOX, WEAPONS, COINS, CHARACTERS), since
		// ShowMenu indexes menus by (int)MenuType.
		gc.menus = new[] { playMenu, Death (coinText), Crate (gc, coinText), Weapons (), coinsMenu, Characters (gc) };
		foreach (GameObject menu in gc.menus)
		{
			// This also hides the play menu. The first ShowMenu call deactivates menu NONE and
			// then activates the one it is asked for.
			menu.SetActive (false);
		}

		AdsManager ads = Add<AdsManager> ("AdsManager");
		ads.callbackObj = gc.menus [(int)MenuType.DEATH];
		// The death menu's root holds DeathMenuController, so the ads manager and the menu
		// controller each get a reference to the other.
		gc.menus [(int)MenuType.DEATH].GetComponent<DeathMenuController> ().adManager = ads;

		FadeUIImage fade = Add<FadeUIImage> ("Fade");
		// The fade image is a child of Fade, so it is shown and hidden together with it.
		fade.image = Add<Image> ("FadeImage", fade.gameObject);
		fade.time = 1;
		fade.isFadeIn = true;
		fade.anim = fade.gameObject.AddComponent<Animation> ();
		Add<FadeVolumeIn> ("MusicFadeIn");
		Add<FadeVolumeOut> ("MusicFadeOut");
		Add<HighQualityModel> ("HighQualityModel");
		Add<LightDisabler> ("Light");
		LoadLevel loadLevel = Add<LoadLevel> ("PlayLoader");
		loadLevel.levelName = "Play";
		loadLevel.isAsync = true;

		return gc;
	}

	static GameObject Death (CoinText coinText)
	{
		DeathMenuController death = Add<DeathMenuController> ("DeathMenu");
		GameObject menu = death.gameObject;
		death.unibill = menu.AddComponent<UnibillWiz> ();
		// UnibillWiz.GetLocalizedPrice reads this array by inventory index.
		death.unibill.localizedPrices = new[] { "$0.99", "$1.99", "$2.99", "$4.99", "$0.99", "$1.99", "$1.99", "$1.99", "$2.99" };
		menu.AddComponent<AppUrl> ().url = "market://details?id=com.example.game";
		death.rewardTimer = menu.AddComponent<SampleTimerWiz> ();
		death.coinText = coinText;
		death.bottomButtonsAnim = Anim ("BottomButtons", menu);

		death.offerLText = Label ("OfferL", menu);
		// Every GameObject is given a RectTransform when it is built, so this cast succeeds for
		// the label object.
		death.offerL = death.offerLText.transform as RectTransform;
		death.offerLAnim = death.offerL.gameObject.AddComponent<Animation> ();
		death.rateUsButton = Make ("RateUsButton", death.offerL.gameObject);
		death.videoButton = Make ("VideoButton", death.offerL.gameObject);

		death.offerRText = Label ("OfferR", menu);
		death.offerR = death.offerRText.transform as RectTransform;
		death.offerRAnim = death.offerR.gameObject.AddComponent<Animation> ();
		death.lootBoxButton = Make ("LootBoxButton", death.offerR.gameObject);
		death.lootBoxButton.AddComponent<Image> ();
		death.lootBoxButton.AddComponent<ButtonFlash> ().flashColor = new Color (1, 0.9f, 0.2f, 1);

		death.offerCenterAnim = Anim ("OfferCenter", menu);
		death.offerCenter = death.offerCenterAnim.transform as RectTransform;
		death.offerCenterName = Label ("OfferName", death.offerCenter.gameObject);
		death.offerCenterDescription = Label ("OfferDescription", death.offerCenter.gameObject);
		death.offerCenterPrice = Label ("OfferPrice", death.offerCenter.gameObject);
		// These names follow the order of CharacterType MONEY through ROBOT.
		death.characters = new[] { "Money", "Rambo", "Jason", "Trucker", "Robot" }.Select (n => Make (n, death.offerCenter.gameObject)).ToArray ();
		death.charPlayButton = Label ("CharPlayButton", death.offerCenter.gameObject, "PLAY").gameObject;
		death.charPayButton = Label ("CharPayButton", death.offerCenter.gameObject, "PAY").gameObject;

		death.sharingButton = Make ("SharingButton", menu);
		death.shareVideoAnim = Label ("ShareVideo", menu, "SHARE VIDEO").gameObject.AddComponent<Animation> ();
		death.shareImageAnim = Label ("ShareImage", menu, "SHARE IMAGE").gameObject.AddComponent<Animation> ();
		death.shareOffersAnim = Anim ("ShareOffers", menu);
		death.screenshotThumbnailQuad = Make ("ScreenshotThumbnail", menu);
		death.signInPanel = Label ("SignInPanel", menu, "SIGN IN?").gameObject;
		// The panel is a child of the death menu and starts hidden, so activating the menu does
		// not show it.
		death.signInPanel.SetActive (false);

		return menu;
	}

	static GameObject Crate (GameController gc, CoinText coinText)
	{
		LootBox lootBox = Add<LootBox> ("CrateMenu");
		GameObject menu = lootBox.gameObject;
		// The controller and the LootBox are on one object, so the Animation's event messages
		// reach the LootBox.
		menu.AddComponent<LootBoxMenuController> ().lootBox = lootBox;
		lootBox.gc = gc;
		lootBox.coinText = coinText;

		lootBox.lootBoxAnim = menu.AddComponent<Animation> ();
		lootBox.lootBoxAnim.AddClip (Clip ("CrateIn", 0.5f), "CrateIn");
		lootBox.lootBoxAnim.AddClip (Clip ("CratePulse", 1), "CratePulse");
		// The open animation's events hand out the loot, then show what it is.
		AnimationClip open = Clip ("CrateOpen", 2);
		// An event is only sent while its clip is playing, and Update stops the clip once 2
		// seconds have passed. An event timed after 2 s would never fire.
		open.AddEvent (new AnimationEvent { time = 1, functionName = "GiveLoot" });
		open.AddEvent (new AnimationEvent { time = 1.5f, functionName = "ShowItemUIText" });
		lootBox.lootBoxAnim.AddClip (open, "CrateOpen");

		lootBox.radialLightAnim = Anim ("RadialLight", menu);
		lootBox.radialLight = lootBox.radialLightAnim.gameObject;
		// Slot 0 is coins, 1..5 the weapon trophies and 6..11 the trophy characters.
		string[] items = { "CoinsItem", "MagnumRound", "M16Clip", "ShotgunShells", "LaserCell", "RocketItem",
			"Walker", "Flame", "BiohazardSign", "GoldenChalice", "MapleLeaf", "Broomstick" };
		// This keeps slot order, so items[i] and itemIsCharacter[i] describe the same slot. For
		// example, index 5 (RocketItem) is false and index 6 (Walker) is true.
		lootBox.items = items.Select (n => Anim (n, menu).gameObject).ToArray ();
		lootBox.itemIsCharacter = items.Select ((n, i) => i >= 6).ToArray ();
		lootBox.itemName = Label ("ItemName", menu);
		lootBox.description = Label ("Description", menu);
		lootBox.trophyCount = Label ("TrophyCount", menu);

		return menu;
	}

	static GameObject Weapons ()
	{
		WeaponMenuController weapons = Add<WeaponMenuController> ("WeaponsMenu");
		GameObject menu = weapons.gameObject;
		menu.AddComponent<Text> ().text = "WEAPONS";
		weapons.scrollBox = menu.AddComponent<ScrollBox3D> ();
		// Weapon entries have no OnSelected or OnDeselected, so the scroll box skips them quietly.
		weapons.scrollBox.items = new[] { "Pistol", "M16", "Shotgun", "Laser", "RocketLauncher" }.Select (n => Make (n, menu)).ToArray ();

		return menu;
	}

	static GameObject Characters (GameController gc)
	{
		CharacterMenuController characters = Add<CharacterMenuController> ("CharacterMenu");
		GameObject menu = characters.gameObject;
		characters.gc = gc;
		characters.scrollBox = menu.AddComponent<ScrollBox3D> ();

		// Every character entry below gets these same name, price, button and trophy objects.
		Text nameObj = Label ("CharacterName", menu);
		GameObject coinsUI = Make ("CoinsUI", menu);
		Text price = Label ("Price", coinsUI);
		GameObject buyButton = Label ("BuyButton", menu, "BUY").gameObject;
		GameObject playButton = Label ("PlayButton", menu, "PLAY").gameObject;
		GameObject trophyUI = Make ("TrophyUI", menu);
		Text trophies = Label ("Trophies", trophyUI);

		// Joe and Bobby are free; slot 2 stands for the characters bought with coins.
		MenuCharacter[] coinCharacters = new[] { "Joe", "Bobby", "Cowboy" }.Select (n => Add<MenuCharacter> (n, menu)).ToArray ();
		for (int i = 0; i < coinCharacters.Length; i++)
		{
			MenuCharacter character = coinCharacters [i];
			character.characterType = (CharacterType)i;
			// A component starts with no name, so this copies the object's name onto it.
			character.name = character.gameObject.name;
			character.price = i * 50;
			character.coinsUI = coinsUI;
			// Coin characters hide the trophy UI, and trophy characters hide the coin price and
			// the buy button.
			character.hideUIItems = new[] { trophyUI };
			character.buyButton = buyButton;
			character.playButton = playButton;
			character.priceObj = price;
			character.nameObj = nameObj;
		}

		MenuCharacterTrophy[] trophyCharacters = new[] { "Granny", "Fireman", "Hazmat", "Indy", "Mountie", "Wizard" }.Select (n => Add<MenuCharacterTrophy> (n, menu)).ToArray ();
		for (int i = 0; i < trophyCharacters.Length; i++)
		{
			MenuCharacterTrophy character = trophyCharacters [i];
			// GRANNY + i gives 29 for Granny up to 34 for Wizard, so this list must follow the
			// enum order.
			character.type = CharacterType.GRANNY + i;
			character.name = character.gameObject.name;
			character.trophyItemUI = trophyUI;
			character.hideUIItems = new[] { coinsUI, buyButton };
			character.priceObj = trophies;
			character.nameObj = nameObj;
			// This makes a hidden child such as GrannyTrophy under each trophy character.
			character.trophy = Make (character.name + "Trophy", character.gameObject);
			character.trophy.SetActive (false);
			character.playButton = playButton;
		}

		// The scroll order puts the three coin characters first, so scroll index 3 is Granny.
		characters.scrollBox.items = coinCharacters.Select (c => c.gameObject).Concat (trophyCharacters.Select (c => c.gameObject)).ToArray ();

		return menu;
	}

	static GameObject Make (string name, GameObject parent = null)
	{
		GameObject gameObject = new GameObject (name);
		// Because of Object's bool operator, a null or destroyed parent makes the new object a
		// root.
		gameObject.transform.parent = parent ? parent.transform : null;
		return gameObject;
	}

	static T Add<T> (string name, GameObject parent = null) where T : Component, new ()
	{
		// AddComponent needs the new() constraint, so Add<T> has it too.
		return Make (name, parent).AddComponent<T> ();
	}

	static Text Label (string name, GameObject parent, string text = "")
	{
		Text label = Add<Text> (name, parent);
		label.text = text;
		return label;
	}

	static Animation Anim (string name, GameObject parent)
	{
		return Add<Animation> (name, parent);
	}

	// Blank placeholders for the game's sound files.
	static AudioClip Sound (string name)
	{
		// The clip's name is what AudioSource.PlayOneShot prints.
		return new AudioClip { name = name };
	}

	static AnimationClip Clip (string name, float length = 0)
	{
		// Left at the default length of 0, a clip ends on the first Update after it starts.
		return new AnimationClip { name = name, length = length };
	}
}
