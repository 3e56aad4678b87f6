// Stand-in for the Unibill store: prices come from the list it holds, and every purchase is refused
// as unpaid. Only a test may set paid; then the purchase succeeds and PurchaseSucceeded is sent to
// this object.
using UnityEngine;

public class UnibillWiz : MonoBehaviour
{
	public static bool isConnected;

	// By inventory index.
	public string[] localizedPrices;
	public bool paid;

	void Start ()
	{
		isConnected = true;
	}

	public string GetLocalizedPrice (int index)
	{
		return localizedPrices [index];
	}

	public void BuyItemWithInventoryIndex (int index)
	{
		if (!paid)
		{
			Debug.Log ("Store: purchase of item " + index + " refused, unpaid");
			return;
		}

		SendMessage ("PurchaseSucceeded");
	}
}
