using UnityEngine;

/// <summary>
/// Same logic as FadeVolumeIn, but Start leaves the volume as it is. fadeIn is never set, so it
/// defaults to false and the volume ramps 1 down to 0, where the last frame leaves it.
/// </summary>
public class FadeVolumeOut : MonoBehaviour {

	bool fadeIn;
	public float fadeTime = 1.5f;
	float startTime = -1;
 	
	void Start()
	{
	}

	void Update()
	{
        if (GameData.soundOff == 1)
        {
            return;
        }

        if (startTime >= 0) 
		{
			if( fadeIn )
			{
                AudioListener.volume = Mathf.Clamp01 ((Time.time - startTime) / fadeTime);
			}
			else
			{
               AudioListener.volume = Mathf.Clamp01 (1.0f - (Time.time - startTime) / fadeTime);
			}
		}
		
        if ((Time.time - startTime) > fadeTime )
		{
            startTime = -1;
        }
	}

	public void FadeVolume()
	{
        if (GameData.soundOff == 1)
        {
            return;
        }

        startTime = Time.time;
	}
}
