/*
 * Times the scene's fades: an image alpha ramp in and out, and music volume ramps that end exactly
 * at 1 or 0. A volume fade-in stays silent while sound is off. It also checks the crate button's
 * flash timing and loading a level with and without a background load.
 */
using UnityEngine;
using Xunit;

public class FadeTests : SceneTest
{
	[Fact]
	public void ImageFadesInToTheAnimationAndOut ()
	{
		FadeUIImage fade = GameObject.Find ("Fade").GetComponent<FadeUIImage> ();
		fade.EnableImage ();
		fade.FadeImage ();
		Engine.Run (0.5f);
		// The alpha is about 0.5 after half a second and settles near 0.8 after 1.5 seconds.
		Assert.InRange (fade.image.color.a, 0.4f, 0.6f);

		Engine.Run (1);
		Assert.InRange (fade.image.color.a, 0.8f, 0.85f);

		fade.isFadeIn = false;
		// With isFadeIn off, enabling starts the image fully opaque, and fading it out deactivates
		// it within 1.1 seconds.
		fade.EnableImage ();
		Assert.Equal (1, fade.image.color.a);
		fade.FadeImage ();
		Engine.Run (1.1f);
		Assert.False (fade.image.gameObject.activeSelf);
	}

	[Fact]
	public void VolumeFadesEndAtExactlyOneAndZeroAndWaitWhileSoundIsOff ()
	{
		FadeVolumeIn fadeIn = GameObject.Find ("MusicFadeIn").GetComponent<FadeVolumeIn> ();
		FadeVolumeOut fadeOut = GameObject.Find ("MusicFadeOut").GetComponent<FadeVolumeOut> ();

		// Called on the scene's first frame, while the clock is still at 0.
		fadeIn.FadeVolume ();
		Engine.Run (0.75f);
		// The volume is about half after 0.75 seconds and exactly 1 by 1.75 seconds, not merely
		// close to it.
		Assert.InRange (AudioListener.volume, 0.4f, 0.6f);
		Engine.Run (1);
		Assert.Equal (1, AudioListener.volume);

		fadeOut.FadeVolume ();
		Engine.Run (2);
		Assert.Equal (0, AudioListener.volume);

		// With sound off, the fade-in leaves the volume at 0.
		GameData.soundOff = 1;
		fadeIn.FadeVolume ();
		Engine.Run (2);
		GameData.soundOff = 0;
		Assert.Equal (0, AudioListener.volume);
	}

	[Fact]
	public void FadeOutAloneLeavesTheMusicOnUntilItRampsDown ()
	{
		// Builds a scene with only the fade-out object, to show that loading it does not lower the
		// volume before FadeVolume is called.
		Engine.Clear ();
		AudioListener.volume = 1;
		FadeVolumeOut fadeOut = new GameObject ("MusicFadeOut").AddComponent<FadeVolumeOut> ();
		Engine.Load ();
		Engine.Run (Engine.frameTime);
		Assert.Equal (1, AudioListener.volume);

		fadeOut.FadeVolume ();
		Engine.Run (0.75f);
		Assert.InRange (AudioListener.volume, 0.4f, 0.6f);
	}

	[Fact]
	public void CrateButtonFlashes ()
	{
		death.rewardTimer.SetTimerMinutes (0);
		gc.OpenDeathMenu ();
		UnityEngine.UI.Image button = death.lootBoxButton.GetComponent<UnityEngine.UI.Image> ();
		Color original = button.color;
		ButtonFlash flash = death.lootBoxButton.GetComponent<ButtonFlash> ();

		// The button keeps its color at 0.1 seconds, shows the flash color by 0.4 seconds and is
		// back to its color by 0.6 seconds.
		Engine.Run (0.1f);
		Assert.Equal (original, button.color);
		Engine.Run (0.3f);
		Assert.Equal (flash.flashColor, button.color);
		Engine.Run (0.2f);
		Assert.Equal (original, button.color);
	}

	[Fact]
	public void LevelLoadsByNameAsyncOrNot ()
	{
		LoadLevel loader = GameObject.Find ("PlayLoader").GetComponent<LoadLevel> ();

		Assert.Contains ("Loading level Play in the background", Printed (loader.Load));
		// Turning isAsync off loads without the background message.
		loader.isAsync = false;
		Assert.DoesNotContain ("background", Printed (loader.Load));
	}
}
