using UnityEngine;

public class WeaponMenuController : MonoBehaviour
{
	public ScrollBox3D scrollBox;

	public static bool scrollMakeSound = false;

	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void Open ()
	{
		// Resets the scroll box each time the menu opens.
		scrollBox.ResetScrollPos ();
	}
}
