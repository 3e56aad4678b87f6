using UnityEngine;

/// <summary>
/// Starts silent and ramps the listener volume 0 to 1 over fadeTime once FadeVolume is called.
/// Nothing happens while sound is off.
/// </summary>
public class FadeVolumeIn : MonoBehaviour {

	public float fadeTime = 1.5f;
	bool fadeIn = true;
    float startTime = -1;

	void Start()
	{
		AudioListener.volume = 0;
	}

	void Update()
	{
        if (GameData.soundOff == 1)
        {
            return;
        }

        // A startTime of -1 means idle. Volume is not clamped, so one frame past the end can go
        // slightly above 1 before startTime is reset.
        if (startTime > 0) 
		{
			if( fadeIn )
			{
                AudioListener.volume = (Time.time - startTime) / fadeTime ;
			}
			else
			{
               AudioListener.volume = 1.0f - (Time.time - startTime) / fadeTime ;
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
