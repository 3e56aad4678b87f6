using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Loads the example's scene afresh, with prefs in a file of this test run's own, and runs its
/// first frame. GameData's progress is static, so it carries over from test to test.
/// </summary>
public abstract class SceneTest
{
	protected static readonly string prefsFile = Path.Combine (Path.GetTempPath (), "menus-tests-" + Guid.NewGuid (), "prefs.txt");

	protected readonly GameController gc;

	protected SceneTest ()
	{
		PlayerPrefs.file = prefsFile;
		gc = LoadScene ();
	}

	protected static GameController LoadScene ()
	{
		Engine.Clear ();
		GameController loaded = GameScene.Build ();
		Engine.Load ();
		Engine.Run (Engine.frameTime);
		return loaded;
	}

	protected DeathMenuController death
	{
		get { return gc.menus [(int)MenuType.DEATH].GetComponent<DeathMenuController> (); }
	}

	protected LootBox lootBox
	{
		get { return gc.menus [(int)MenuType.LOOTBOX].GetComponent<LootBox> (); }
	}

	// A death after a run, with time for the offers to come in.
	protected void DieAfterRun ()
	{
		gc.OpenPlayMenu (false);
		gc.OpenDeathMenu ();
		Engine.Run (0.9f);
	}

	protected static string Printed (Action action)
	{
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter ();
		Console.SetOut (printed);
		try
		{
			action ();
		}
		finally
		{
			Console.SetOut (console);
		}

		return printed.ToString ();
	}
}
