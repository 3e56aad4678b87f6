using UnityEngine;

/// <summary>
/// Opens the game's store page when the rate-us offer sends GoToAppUrl.
/// </summary>
public class AppUrl : MonoBehaviour
{
	public string url;

	void GoToAppUrl ()
	{
		Application.OpenURL (url);
	}
}
