/*
 * Checks the death menu's rewarded videos through the ads manager and the coin counter. A watched
 * video pays coins and hides the left offer. If the chosen network has no video ready, the other
 * network plays instead. A new offer waits for the set number of minutes. The counter counts up to
 * the new total over a few seconds.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdsAndCoinsTests : SceneTest
{
	AdsManager ads
	{
		get { return death.adManager; }
	}

	[Fact]
	public void WatchedVideoPaysTwentyCoins ()
	{
		DieAfterRun ();
		int coins = GameData.GetNumCoins ();

		string printed = Printed (death.ShowAd);

		Assert.Contains ("Unity Ads: video", printed);
		Assert.Equal (coins + 20, GameData.GetNumCoins ());
		Assert.False (death.offerL.gameObject.activeSelf);
	}

	[Fact]
	public void ChosenNetworkPlaysAndTheOtherStandsInForIt ()
	{
		ads.SetAdPlatform ((int)AdsManager.AdPlatform.AD_COLONY);
		Assert.Contains ("AdColony: video", Printed (death.ShowAd));
		Assert.Equal (1, AudioListener.volume);

		// With AdColony chosen but its video not ready, Unity Ads plays instead, and the volume is
		// back at 1 once the video ends.
		AdColony.videoReady = false;
		Assert.Contains ("Unity Ads: video", Printed (death.ShowAd));
		Assert.Equal (1, AudioListener.volume);

		AdColony.videoReady = true;
		Advertisement.videoReady = false;
		ads.SetAdPlatform ((int)AdsManager.AdPlatform.UNITY_ADS);
		// With sound off while the video plays, the listener stays muted afterwards, so the volume
		// still reads 0 after soundOff is reset.
		GameData.soundOff = 1;
		Assert.Contains ("AdColony: video", Printed (death.ShowAd));
		GameData.soundOff = 0;
		Assert.Equal (0, AudioListener.volume);
	}

	[Fact]
	public void AdIsOfferedAgainOnlyAfterTheWait ()
	{
		// 0.05 minutes is 3 seconds, so running 3.1 seconds clears the wait.
		ads.adOfferFrequencyMinutes = 0.05f;
		Assert.True (ads.IsAdAvailable ());

		death.ShowAd ();
		Assert.False (ads.IsAdAvailable ());
		Engine.Run (3.1f);
		Assert.True (ads.IsAdAvailable ());
	}

	[Fact]
	public void CoinCounterRunsUpOverAboutTwoSeconds ()
	{
		foreach (int reward in new[] { 20, 100 })
		{
			int coins = GameData.GetNumCoins ();
			death.coinText.GetCoins (coins, reward);
			GameData.AddCoins (reward);
			Assert.Equal ("+" + reward, death.coinText.plusCoins.GetComponent<UnityEngine.UI.Text> ().text);

			Engine.Run (1);
			int shown = int.Parse (death.coinText.GetComponent<UnityEngine.UI.Text> ().text);
			Assert.InRange (shown, coins + 1, coins + reward - 1);

			Engine.Run (3);
			Assert.Equal ((coins + reward).ToString (), death.coinText.GetComponent<UnityEngine.UI.Text> ().text);
		}
	}
}
