using System;
using UnityEngine;

/// <summary>
/// The free crate's cooldown. It runs on the wall clock and its end is kept in PlayerPrefs, so it
/// goes on while the game is closed.
/// </summary>
public class SampleTimerWiz : MonoBehaviour
{
	private const string timerEndKey = "rewardTimerEnd";

	public void SetTimerMinutes (int minutes)
	{
		PlayerPrefs.SetString (timerEndKey, DateTime.UtcNow.AddMinutes (minutes).Ticks.ToString ());
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// A timer never set counts as up.
	/// </summary>
	public bool IsTimerUp ()
	{
		return TimeLeft () <= TimeSpan.Zero;
	}

	public string GetTimeLeftString ()
	{
		TimeSpan left = TimeLeft ();
		if (left < TimeSpan.Zero)
		{
			left = TimeSpan.Zero;
		}

		return string.Format ("{0:00}:{1:00}:{2:00}", (int)left.TotalHours, left.Minutes, left.Seconds);
	}

	private TimeSpan TimeLeft ()
	{
		if (!PlayerPrefs.HasKey (timerEndKey))
		{
			return TimeSpan.Zero;
		}

		return new DateTime (long.Parse (PlayerPrefs.GetString (timerEndKey)), DateTimeKind.Utc) - DateTime.UtcNow;
	}
}
