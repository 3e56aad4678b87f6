using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The "+N" that pops up beside the coin counter.
/// </summary>
public class PlusCoins : MonoBehaviour
{
	public void Play (int coins)
	{
		GetComponent<Text> ().text = "+" + coins;
		GetComponent<Animation> ().Play ();
	}
}
