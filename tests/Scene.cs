using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Loads the example's scene afresh, with prefs in a file of their own, and runs its first frame.
/// </summary>
public abstract class SceneTest
{
	protected readonly GameController gc;

	protected SceneTest ()
	{
		PlayerPrefs.file = Path.Combine (Path.GetTempPath (), "menus-tests-" + Environment.ProcessId, "prefs.txt");
		Engine.Clear ();
		gc = GameScene.Build ();
		Engine.Load ();
		Engine.Run (Engine.frameTime);
	}
}
