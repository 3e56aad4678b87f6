// Stand-ins for the Unity Ads and AdColony video networks: each has a rewarded video ready once it is
// set up, "plays" it at once and reports it watched. A test may clear videoReady to make one unavailable.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool allowPrecache;
		public static bool videoReady;

		public static void Initialize (string appId, bool testMode)
		{
			videoReady = true;
		}

		public static bool isReady (string zoneId)
		{
			return videoReady;
		}

		public static void Show (string zoneId, ShowOptions options)
		{
			Debug.Log ("Unity Ads: video in " + zoneId + " plays");
			options.resultCallback (ShowResult.Finished);
		}
	}
}

public static class AdColony
{
	public static Action OnVideoStarted;
	public static Action<bool, string, int> OnV4VCResult;
	public static bool videoReady;

	public static void Configure (string appVersion, string appId, params string[] zoneIds)
	{
		videoReady = true;
	}

	public static bool IsV4VCAvailable ()
	{
		return videoReady;
	}

	public static void ShowV4VC (bool popup)
	{
		Debug.Log ("AdColony: video plays");
		OnVideoStarted ();
		OnV4VCResult (true, string.Empty, 0);
	}
}
