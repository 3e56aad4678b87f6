using UnityEngine;

/// <summary>
/// Character picker menu: choosing the current character opens the play menu directly, while a new
/// choice is stored and the Play scene is loaded first.
/// </summary>
public class CharacterMenuController : MonoBehaviour
{
	public GameController gc;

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
		scrollBox.ResetScrollPos ();
	}

	public void Dismiss ()
	{

	}

	public void PlayPressed ()
	{
		if (GameData.curCharacter == (int) MenuCharacter.selectedInMenu)
		{
			gc.OpenPlayMenu (false);
		}
		else
		{
			GameData.curCharacter = (int) MenuCharacter.selectedInMenu;
			
			Application.LoadLevel ("Play");
			
			gc.OpenPlayMenu (true);
		}
	}
}
