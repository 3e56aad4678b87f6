/*
 * Loads the scene named levelName, in the background when isAsync is set.
 */
using UnityEngine;

public class LoadLevel : MonoBehaviour
{
	public bool isAsync;
	public string levelName;

	public void Load ()
	{
		if (isAsync)
		{
			Application.LoadLevelAsync (levelName);
		}
		else
		{
			Application.LoadLevel (levelName);
		}
	}
}
