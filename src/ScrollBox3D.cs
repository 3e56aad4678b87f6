using UnityEngine;

/// <summary>
/// Carousel of entries in order. The entry that comes to the centre gets OnSelected and the one it
/// replaces OnDeselected; entries that do not answer them (weapons) are skipped quietly.
/// </summary>
public class ScrollBox3D : MonoBehaviour
{
	public GameObject[] items;

	private int curIndex;

	public void ResetScrollPos ()
	{
		SelectItem (0);
	}

	/// <summary>
	/// A swipe moves one entry, back for a negative direction and forward otherwise, and stops at
	/// either end.
	/// </summary>
	public void Scroll (int direction)
	{
		int index = curIndex + (direction < 0 ? -1 : 1);

		if (index >= 0 && index < items.Length)
		{
			SelectItem (index);
		}
	}

	private void SelectItem (int index)
	{
		items [curIndex].SendMessage ("OnDeselected", null, SendMessageOptions.DontRequireReceiver);
		curIndex = index;
		items [curIndex].SendMessage ("OnSelected", null, SendMessageOptions.DontRequireReceiver);
	}
}
