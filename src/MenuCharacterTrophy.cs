/*
 * Menu entry for a character unlocked through trophies rather than coins. Selecting it records its
 * type in MenuCharacter.selectedInMenu, shows its trophy, and shows either the play button or
 * progress as collected / needed; deselecting hides the trophy. The flick sound follows the same
 * one-shot scrollMakeSound rule as MenuCharacter.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuCharacterTrophy : MonoBehaviour
{
    public CharacterType type;
    public string name;

    public GameObject trophyItemUI;
    public GameObject[] hideUIItems;
    public Text priceObj;
    public Text nameObj;

    public GameObject trophy;
    public GameObject playButton;

    bool isSelected;

    // Use this for initialization
    void Start()
    {
        
    }

    void OnSelected()
    {
        if (isSelected)
        {
            return;
        }

        isSelected = true;
        MenuCharacter.selectedInMenu = type;
        nameObj.text = name;

        trophyItemUI.SetActive(true);

        foreach (GameObject item in hideUIItems)
        {
            item.SetActive(false);
        }

        trophy.SetActive(true);

        int n = GameData.GetCharacterTrophiesCollected(type);

        if (GameData.IsCharacterUnlocked(type))
        {
            playButton.SetActive(true);
            priceObj.gameObject.SetActive(false);
        }
        else
        {
            playButton.SetActive(false);
            priceObj.gameObject.SetActive(true);
            // For example, 3 of 10 trophies reads "3 / 10".
            priceObj.text = string.Empty + n + " / " + GameData.GetCharacterTrophiesNeeded(type);
        }

        if (CharacterMenuController.scrollMakeSound)
        {
            SoundsManager.PlaySound(SoundType.FLICK, 0.5f);
        }

        CharacterMenuController.scrollMakeSound = true;
    }

    void OnDeselected()
    {
        isSelected = false;
        trophy.SetActive(false);
    }
}
