using UnityEngine;

/// <summary>
/// Plays the menu sounds through the scene's one SoundsManager and its AudioSource.
/// </summary>
public class SoundsManager : MonoBehaviour
{
	/// <summary>
	/// Indexed by SoundType.
	/// </summary>
	public AudioClip[] clips;

	private static SoundsManager soundsManager;

	void Awake ()
	{
		soundsManager = this;
	}

	public static void PlaySound (SoundType type, float volume)
	{
		soundsManager.audio.PlayOneShot (soundsManager.clips [(int)type], volume);
	}
}
