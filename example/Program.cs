using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

// Does the host's part: builds the scene, runs the engine's frames and passes on the player's input,
// one command a line (see the README). End of input quits the app.
GameScene.Build ();
Engine.Load ();
Engine.Run (Engine.frameTime);

string line;
while ((line = Console.ReadLine ()) != null)
{
	string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
	float number = 0;
	bool hasNumber = words.Length == 3 && float.TryParse (words [2], NumberStyles.Float, CultureInfo.InvariantCulture, out number);

	try
	{
		if (words.Length == 2 && words [0] == "wait" && float.TryParse (words [1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
		{
			Engine.Run (seconds);
		}
		else if (words.Length == 1 && words [0] == "show")
		{
			foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text> ())
			{
				Console.WriteLine (text.gameObject.name + ": " + text.text.Replace (Environment.NewLine, " "));
			}
		}
		else if (words.Length == 1 && (words [0] == "pause" || words [0] == "resume"))
		{
			Engine.Pause (words [0] == "pause");
		}
		else if (words.Length == 2 || hasNumber)
		{
			GameObject target = GameObject.Find (words [0]);
			if (target == null)
			{
				Console.WriteLine ("No active object named " + words [0]);
			}
			else if (hasNumber && number == (int)number)
			{
				target.SendMessage (words [1], (int)number);
			}
			else
			{
				target.SendMessage (words [1], hasNumber ? number : null);
			}
		}
		else if (words.Length > 0)
		{
			Console.WriteLine ("Cannot read: " + line);
		}
	}
	catch (Exception e)
	{
		// As Unity's console does, an error in a script is logged and the game goes on.
		Console.WriteLine (e.GetType ().Name + ": " + e.Message);
	}
}

Application.Quit ();
