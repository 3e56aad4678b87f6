/*
 * Checks GameData's saved progress, scores, trophies and achievements. Progress is checked in two
 * ways. Two separate runs of the example share a data folder, so the second run must load what the
 * first one saved. Within the test process, prefs are reread from the prefs file. It also checks
 * quality settings on scene load, posting of top scores, trophy levels, and the kill counts that
 * unlock achievements.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameDataTests : SceneTest
{
	GameServiceManager services = GameServiceManager.Instance;

	// Runs the example as a player would, with its progress kept under home.
	static string RunGame (string home, string input)
	{
		// Commands go in on standard input. Closing it lets the game reach the end of its input
		// and exit, and reading all of the output before waiting keeps a full output buffer from
		// blocking the game.
		ProcessStartInfo start = new ProcessStartInfo ("dotnet", Path.Combine (AppContext.BaseDirectory, "example.dll"))
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true
		};
		// XDG_DATA_HOME puts the game's saved data under home, where the prefs end up in
		// menus/prefs.txt.
		start.Environment ["XDG_DATA_HOME"] = home;
		using Process game = Process.Start (start);
		game.StandardInput.Write (input);
		game.StandardInput.Close ();
		string printed = game.StandardOutput.ReadToEnd ();
		game.WaitForExit ();
		return printed;
	}

	[Fact]
	public void ProgressIsSavedAtQuitAndLoadedAtTheNextStart ()
	{
		string home = Path.Combine (Path.GetDirectoryName (prefsFile), "home");

		// The first run opens the death menu, watches an ad and waits 3 seconds. The second run
		// must see its 20 coins and a session count of 2, and the quality default is set only on
		// the first start.
		string first = RunGame (home, "GameController OpenDeathMenu\nDeathMenu ShowAd\nwait 3\n");
		Assert.Contains ("Default graphics quality set to low", first);

		string second = RunGame (home, "show\n");
		Assert.Contains ("Coins: 20", second);
		Assert.DoesNotContain ("Default graphics quality", second);
		string[] saved = File.ReadAllLines (Path.Combine (home, "menus", "prefs.txt"));
		Assert.Contains ("numSessions\t2", saved);
		Assert.Contains ("characterJOE\t1", saved);
		Assert.Contains ("characterBOBBY\t1", saved);
	}

	[Fact]
	public void PauseSavesAndResumeDoesNot ()
	{
		GameData.AddCoins (3);
		// Pausing saves the 3 coins, but the coin added while paused is not saved on resume, so
		// the reread value is one behind.
		Engine.Pause (true);
		GameData.AddCoins (1);
		Engine.Pause (false);

		PlayerPrefs.file = PlayerPrefs.file;
		Assert.Equal (GameData.GetNumCoins () - 1, PlayerPrefs.GetInt ("numCoins"));
	}

	[Fact]
	public void LowQualityRemovesTheModelAndTheLight ()
	{
		foreach (int lowQuality in new[] { 1, 0 })
		{
			GameData.lowQualityMode = lowQuality;
			LoadScene ();

			// Each loaded scene keeps the high-quality model and the light only when low quality
			// is off.
			Assert.Equal (lowQuality == 0, GameObject.Find ("HighQualityModel") != null);
			Assert.Equal (lowQuality == 0, GameObject.Find ("Light") != null);
		}
	}

	[Fact]
	public void OnlyANewTopScoreIsKeptAndPosted ()
	{
		int top = GameData.GetTopScore ();

		// A higher score is kept and posted once; a lower one returns false and is not posted.
		Assert.True (GameData.SubmitScore (top + 10));
		Assert.False (GameData.SubmitScore (top + 5));

		Assert.Equal (top + 10, GameData.GetTopScore ());
		Assert.Equal (top + 10, services.postedScores.Last ());
		Assert.Equal (1, services.postedScores.Count (score => score > top));
	}

	[Fact]
	public void WeaponTrophiesReachTheirLevelAtExactlyTheGoal ()
	{
		// Trophies 0 to 19 leave the rocket at level 0. The twentieth makes level 1, and one more
		// increase drops the level back to 0 while collection stays done.
		while (GameData.GetWeaponTrophiesCollected (UpgradeItemType.ROCKET) < 20)
		{
			Assert.Equal (0, GameData.GetPickupLevel (UpgradeItemType.ROCKET));
			Assert.False (GameData.IsDoneCollectingWeaponTrophy (UpgradeItemType.ROCKET));
			GameData.IncreasePickupLevel (UpgradeItemType.ROCKET);
		}

		Assert.Equal (1, GameData.GetPickupLevel (UpgradeItemType.ROCKET));
		Assert.True (GameData.IsDoneCollectingWeaponTrophy (UpgradeItemType.ROCKET));
		GameData.IncreasePickupLevel (UpgradeItemType.ROCKET);
		Assert.Equal (0, GameData.GetPickupLevel (UpgradeItemType.ROCKET));
		Assert.True (GameData.IsDoneCollectingWeaponTrophy (UpgradeItemType.ROCKET));
	}

	[Fact]
	public void TrophyCharactersUnlockAtTheirCountAndTheMountieEarnsItsAchievement ()
	{
		while (!GameData.IsCharacterUnlocked (CharacterType.MOUNTIE))
		{
			Assert.DoesNotContain (AchievementType.MOUNTIE, services.unlocked);
			GameData.UnlockCharacter (CharacterType.MOUNTIE);
		}

		// The Mountie unlocks at its eighth trophy, and only then is its achievement granted.
		Assert.Equal (8, GameData.GetCharacterTrophiesCollected (CharacterType.MOUNTIE));
		Assert.Contains (AchievementType.MOUNTIE, services.unlocked);
	}

	[Fact]
	public void KillAchievementsComeAtFiftyPistolAndHundredM16Kills ()
	{
		// For each kill count up to 101, the pistol achievement appears exactly once from 50 kills
		// and the rifle one exactly once from 100.
		for (int kill = 1; kill <= 101; kill++)
		{
			GameData.IncrementKills (WeaponType.Pistol);
			GameData.IncrementKills (WeaponType.M16);

			Assert.Equal (kill >= 50 ? 1 : 0, services.unlocked.Count (a => a == AchievementType.PISTOL));
			Assert.Equal (kill >= 100 ? 1 : 0, services.unlocked.Count (a => a == AchievementType.RIFLE));
		}
	}
}
