using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the coin total, and after GetCoins counts it up from the old total to the new one while
/// playing a ticking sound.
/// </summary>
public class CoinText : MonoBehaviour
{
	public PlusCoins plusCoins;

	public AudioClip coinSound;

	private Text coinText;

	private bool gettingCoins = false;
	private int originalNum;
	private int coinsToAdd;
	private int count;
	private float frameTime;
	
	public int getCoinTime = 2;
	public float soundFrequency = 0.5f;
	private float soundTime = -1;
	
	private float period = 1.0f / 40.0f;
	private int increment = 1;

	// Use this for initialization
	void Start ()
	{
		coinText = gameObject.GetComponent<Text> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!gettingCoins)
		{
			coinText.text = "" + GameData.GetNumCoins ();
		}
		else if (Time.time - frameTime > period)
		{
			count += increment;
			frameTime = Time.time;

			// Clamps the last step so a large increment never shows more than the target.
			if (count >= originalNum + coinsToAdd)
			{
				gettingCoins = false;
				count = originalNum + coinsToAdd;
			}

			coinText.text = "" + count;

			// GetCoins sets soundTime when counting starts, so the tick repeats every
			// soundFrequency seconds until the count ends.
			if (gettingCoins && soundTime > 0 && Time.time - soundTime > soundFrequency)
			{
				audio.PlayOneShot (coinSound, 0.7f);
				soundTime = Time.time;
			}
		}
	}

	void FixedUpdate ()
	{
		
	}

	public void GetCoins (int curCoins, int getCoins)
	{
		audio.PlayOneShot (coinSound, 0.7f);

		gettingCoins = true;
		originalNum = curCoins;
		coinsToAdd = getCoins;
		count = originalNum;
		frameTime = soundTime = Time.time;

		// Seconds per coin step, divided as floats so the count lasts about getCoinTime seconds.
		period = (float)getCoinTime / getCoins;
		// Integer division: 600 coins over 2 seconds gives 600 / 120 = 5 coins per step, while 50
		// coins gives 0, which is raised to 1 so the count still moves.
		increment = getCoins / (getCoinTime * 60);
		if (increment <= 0)
		{
			increment = 1;
		}

		if (plusCoins)
		{
			plusCoins.gameObject.SetActive (true);
			plusCoins.Play (getCoins);
		}
	}
}
