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

        // A startTime of -1 means idle; a fade may start at time 0. The volume stays within 0..1,
        // so the frame past the end leaves it at exactly 1.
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
