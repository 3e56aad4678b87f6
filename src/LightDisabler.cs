using UnityEngine;

public class LightDisabler : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// Turns the light off in low quality mode.
		if (GameData.lowQualityMode == 1)
		{
			gameObject.SetActive (false);
		}
	}
}
