/*
 * Offers rewarded video ads from Unity Ads and AdColony, spaced at least adOfferFrequencyMinutes
 * apart except before the first finished ad. ShowAd tries the preferred network, and each show
 * method falls back to the other network when its own video is not ready. When an ad finishes, a
 * callback resets the cooldown and sends OnAdDone to callbackObj. AdColony completions arrive
 * through the delegates registered in Start.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour
{
	public GameObject callbackObj;

	public enum AdPlatform
	{
		UNITY_ADS,
		AD_COLONY
	}

	public AdPlatform topPriorityPlatform;

	/// <summary>
	/// Time.time in seconds when the last ad finished; IsAdAvailable measures the cooldown from
	/// here.
	/// </summary>
	private float lastAdTime = 0.0f;
	public float adOfferFrequencyMinutes = 3;

	private bool firstRun = true;
	// Use this for initialization
	void Start ()
	{
		AdColony.OnVideoStarted = OnACVideoStarted ;
		AdColony.OnV4VCResult = OnV4VCResult ;
		
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false); 
		AdColony.Configure (
			"1.0",  			// App Version (arbitrary string)
			"YOUR_ADCOLONY_APP_ID", 	// AdColony App ID - used to identify your app 
			"YOUR_ADCOLONY_ZONE_ID");
		
		SA_Singleton<ImmersiveMode>.instance.EnableImmersiveMode(); // keeps navigation bar hidden
		
		Advertisement.allowPrecache = true;
		
		lastAdTime = Time.time;
	}

	/// <summary>
	/// 0 selects UNITY_ADS and 1 selects AD_COLONY; any other value reaches the default branch of
	/// ShowAd, so a Unity ad is tried first.
	/// </summary>
	public void SetAdPlatform (int platform)
	{
		topPriorityPlatform = (AdPlatform) platform;
	}

	public bool IsAdAvailable ()
	{
		// The setting is in minutes, so 3 means a 180 second wait; firstRun skips the wait until
		// one ad has finished.
		if (Time.time - lastAdTime > adOfferFrequencyMinutes * 60 || firstRun)
		{
			if (Advertisement.isReady ("rewardedVideoZone") || AdColony.IsV4VCAvailable ())
			{
				return true;
			}
		}

		return false;
	}
	
	public void ShowAd ()
	{
		if (Advertisement.isReady ("rewardedVideoZone") || AdColony.IsV4VCAvailable ())
		{
			switch (topPriorityPlatform)
			{
			case AdPlatform.AD_COLONY:

				ShowAdColonyAd ();

				break;
            default:
                ShowUnityAd();

                break;
			}
		}
	}

	private void ShowUnityAd ()
	{
		if (Advertisement.isReady ("rewardedVideoZone"))
		{
			Advertisement.Show ("rewardedVideoZone", new ShowOptions () {pause = true, resultCallback = 
					result =>
				{
					lastAdTime = Time.time;
					firstRun = false;
			
					callbackObj.SendMessage ("OnAdDone");
				}});
		}
		else
		{
			if (AdColony.IsV4VCAvailable ())
			{
				AdColony.ShowV4VC (false);
			}
		}
	}

	private void ShowAdColonyAd ()
	{
		if (AdColony.IsV4VCAvailable ())
		{
			AdColony.ShowV4VC (false);

		}
		else
		{
			if (Advertisement.isReady ("rewardedVideoZone"))
			{
				AudioListener.volume = 0;
			
				Advertisement.Show ("rewardedVideoZone", new ShowOptions () {pause = true, resultCallback = 
						result =>
					{
						AdDone ();
					}});
			}
		}
	}

	void OnACVideoStarted ()
	{
		Debug.Log ("AC ad playing.");
		AudioListener.volume = 0;
	}

	/// <summary>
	/// Only a successful result counts; a failed AdColony view leaves the cooldown and firstRun
	/// unchanged.
	/// </summary>
	private void OnV4VCResult (bool success, string name, int amount) 
	{
		if (success)
		{
			Debug.Log ("AC ad finished.");
			AdDone ();
		}
	}

	private void AdDone ()
	{
		lastAdTime = Time.time;
		firstRun = false;

		if (GameData.soundOff == 0)
		{
			AudioListener.volume = 1;
		}
		
		callbackObj.SendMessage ("OnAdDone");
	}
}
