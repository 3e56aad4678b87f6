using UnityEngine;

public class HighQualityModel : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// Removes the high-detail model in low quality mode.
		if (GameData.lowQualityMode == 1)
		{
			Destroy (gameObject);
		}
	}
}
