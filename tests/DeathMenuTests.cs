/*
 * Checks which offers the death menu shows after a run, depending on the crate timer, video
 * readiness and what the player has done. When the crate is ready, it is offered on the right,
 * with an earn-coins video on the left if one is ready. During the cooldown, a video is offered at
 * most three deaths in a row. Without a video, rate-us, a paid character, sharing or just the
 * countdown comes up instead. It also checks buying the offered character, the share panel, and
 * sign-in before the leaderboard or achievements.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class DeathMenuTests : SceneTest
{
	static readonly string NL = Environment.NewLine;

	[Fact]
	public void ReadyCrateIsOfferedWithTheAdBesideItWhenAVideoIsReady ()
	{
		death.rewardTimer.SetTimerMinutes (0);
		// With no video ready and the timer up, only the crate offer shows on the right.
		Advertisement.videoReady = AdColony.videoReady = false;
		DieAfterRun ();

		Assert.Equal ("FREE" + NL + "LOOT", death.offerRText.text);
		Assert.True (death.lootBoxButton.activeInHierarchy);
		Assert.False (death.offerL.gameObject.activeSelf);

		Advertisement.videoReady = true;
		DieAfterRun ();

		Assert.True (death.lootBoxButton.activeInHierarchy);
		Assert.True (death.videoButton.activeInHierarchy);
		Assert.Equal ("EARN" + NL + "$$", death.offerLText.text);
	}

	[Fact]
	public void WhileCoolingDownTheAdIsOfferedAtMostThreeTimesInARow ()
	{
		// A 3-minute timer keeps the crate cooling down through all of these deaths.
		death.rewardTimer.SetTimerMinutes (3);
		for (int i = 0; i < 3; i++)
		{
			DieAfterRun ();
			Assert.True (death.videoButton.activeInHierarchy);
			Assert.StartsWith ("FREE" + NL + "LOOT" + NL + "IN" + NL + "00:0", death.offerRText.text);
			Assert.False (death.lootBoxButton.activeInHierarchy);
		}

		// On the fourth death in a row during the cooldown, no video is offered.
		DieAfterRun ();
		Assert.False (death.videoButton.activeInHierarchy);
	}

	[Fact]
	public void WhileCoolingDownWithoutAVideoEachOtherOfferComesUp ()
	{
		death.rewardTimer.SetTimerMinutes (3);
		// Three sessions and no rate-us tap let the rate-us offer appear. The loop repeats up to
		// 200 deaths until each of the four outcomes has been seen.
		GameData.numSessions = 3;
		GameData.tappedRateUs = 0;
		bool rateUs = false, character = false, share = false, countdownOnly = false;

		for (int i = 0; i < 200 && !(rateUs && character && share && countdownOnly); i++)
		{
			Advertisement.videoReady = AdColony.videoReady = false;
			DieAfterRun ();
			bool offerL = death.offerL.gameObject.activeSelf, center = death.offerCenter.gameObject.activeSelf, sharing = death.shareImageAnim.gameObject.activeSelf;

			// At most one of the left, center and share offers shows on each death.
			Assert.True (new[] { offerL, center, sharing }.Count (shown => shown) <= 1);
			if (offerL)
			{
				rateUs = true;
				Assert.True (death.rateUsButton.activeSelf);
				Assert.Equal ("RATE" + NL + "US", death.offerLText.text);
			}
			else if (center)
			{
				character = true;
				int index = Array.FindIndex (death.characters, c => c.activeSelf);
				Assert.False (GameData.IsCharacterUnlocked (CharacterType.MONEY + index));
				// Character prices start at index 4 of the store's localized prices, offset by the
				// character's distance from MONEY.
				Assert.Equal (death.unibill.localizedPrices [4 + index], death.offerCenterPrice.text);
				Assert.NotEmpty (death.offerCenterName.text);
				Assert.NotEmpty (death.offerCenterDescription.text);
				Assert.True (death.charPayButton.activeSelf);
			}
			else if (sharing)
			{
				share = true;
			}
			else
			{
				countdownOnly = true;
			}

			// The right-hand countdown must show with the rate-us offer and when nothing else is
			// offered. It is not checked for the character or share offers.
			if (offerL || !(center || sharing))
			{
				Assert.True (death.offerR.gameObject.activeSelf);
				Assert.StartsWith ("FREE" + NL + "LOOT" + NL + "IN" + NL, death.offerRText.text);
			}
		}

		Assert.True (rateUs && character && share && countdownOnly);
	}

	[Fact]
	public void RateUsOpensTheStorePage ()
	{
		string printed = Printed (death.RateUsPressed);

		Assert.Equal (1, GameData.tappedRateUs);
		Assert.Contains ("Opening market://details?id=com.example.game", printed);
	}

	[Fact]
	public void OfferedCharacterIsRefusedUnpaidAndUnlockedWhenPaid ()
	{
		death.rewardTimer.SetTimerMinutes (3);
		// Repeats deaths until the center character offer comes up.
		do
		{
			Advertisement.videoReady = AdColony.videoReady = false;
			DieAfterRun ();
		} while (!death.offerCenter.gameObject.activeSelf);
		int index = Array.FindIndex (death.characters, c => c.activeSelf);

		// An unpaid purchase is refused, with item ids from 4 on that match the price indexes.
		Assert.Contains ("purchase of item " + (4 + index) + " refused", Printed (death.BuyCharacterPressed));
		Assert.False (GameData.IsCharacterUnlocked (CharacterType.MONEY + index));

		// With the store set to pay, the purchase unlocks and selects the character and swaps the
		// pay button for the play button.
		death.unibill.paid = true;
		death.BuyCharacterPressed ();

		Assert.True (GameData.IsCharacterUnlocked (CharacterType.MONEY + index));
		Assert.Equal ((int)CharacterType.MONEY + index, GameData.curCharacter);
		Assert.True (death.charPlayButton.activeSelf);
		Assert.False (death.charPayButton.activeSelf);
	}

	[Fact]
	public void SharePanelOpensWithTheVideoItemOnlyForANewRecordingAndCloses ()
	{
		DieAfterRun ();
		RecordingManager.Instance.hasNewRecording = true;
		death.OpenShareMenu ();
		Assert.True (death.shareVideoAnim.gameObject.activeSelf);
		Assert.True (death.shareImageAnim.gameObject.activeSelf);

		// Opening again after the recording flag clears leaves out the video item but keeps the
		// image item.
		death.OpenShareMenu ();
		RecordingManager.Instance.hasNewRecording = false;
		death.OpenShareMenu ();
		Assert.False (death.shareVideoAnim.gameObject.activeSelf);
		Assert.True (death.shareImageAnim.gameObject.activeSelf);

		Assert.Contains ("sharing view opens", Printed (death.ShowRecordingUI));
	}

	[Fact]
	public void SignInPanelDefersLeaderboardAndAchievements ()
	{
		// While not connected, the leaderboard and achievements open the sign-in panel and wait.
		// Signing in then shows the one that was asked for.
		GameServiceManager.Instance.connected = false;

		Assert.DoesNotContain ("leaderboard", Printed (death.ShowLeaderboard));
		Assert.True (death.signInPanel.activeSelf);
		Assert.Contains ("the leaderboard shows", Printed (death.DoSignIn));
		Assert.False (death.signInPanel.activeSelf);

		death.ShowAchievements ();
		// Cancelling drops the pending request, so a later sign-in shows nothing. Once connected,
		// achievements show right away with no panel.
		death.CancelSignIn ();
		Assert.False (death.signInPanel.activeSelf);
		Assert.DoesNotContain ("achievements", Printed (death.DoSignIn));
		Assert.True (GameServiceManager.Instance.IsConnected ());

		Assert.Contains ("the achievements show", Printed (death.ShowAchievements));
		Assert.False (death.signInPanel.activeSelf);
	}
}
