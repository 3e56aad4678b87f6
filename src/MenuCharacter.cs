/*
 * One character in the selection menu. Selecting it records its type in the static selectedInMenu,
 * shows the coin UI, hides the listed items, and shows either a price with a buy button or a play
 * button, depending on whether the character is unlocked. Buying spends coins if there are enough
 * and otherwise opens the coins menu; playing sets the current character. Both buttons do nothing
 * unless this character is selected.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuCharacter : MonoBehaviour
{
    public static CharacterType selectedInMenu;

    public CharacterType characterType;
    public string name;
    public int price;

    public GameObject coinsUI;
    public GameObject[] hideUIItems;
    public GameObject buyButton;
    public GameObject playButton;
    public Text priceObj;
    public Text nameObj;

    bool isSelected;
    GameController gc;

    // Use this for initialization
    void Start()
    {
        gc = GameController.GetGameController();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnSelected()
    {
        if (isSelected)
        {
            return;
        }

        isSelected = true;
        selectedInMenu = characterType;
        nameObj.text = name;

        coinsUI.SetActive(true);

        foreach (GameObject item in hideUIItems)
        {
            item.SetActive(false);
        }

        UpdateGUI();
 
        // A false scrollMakeSound silences one selection only, since it is set back to true right
        // after.
        if (CharacterMenuController.scrollMakeSound)
        {
            SoundsManager.PlaySound(SoundType.FLICK, 0.5f);
        }

        CharacterMenuController.scrollMakeSound = true;
    }

    void UpdateGUI()
    {
        if (!GameData.IsCharacterUnlocked(characterType))
        {
            playButton.SetActive(false);
            buyButton.SetActive(true);
            priceObj.text = string.Empty + price;
        }
        else
        {
            playButton.SetActive(true);
            buyButton.SetActive(false);
            priceObj.text = string.Empty;
        }
    }

    void OnDeselected()
    {
        isSelected = false;
    }

    public void BuyPressed()
    {
        if (!isSelected)
        {
            return;
        }

        // For example, a price of 500 with 300 coins opens the coins menu; with 600 coins it
        // leaves 100 and unlocks the character.
        if (GameData.GetNumCoins() >= price)
        {
            GameData.AddCoins(-price);
            GameData.UnlockCharacter(characterType);
            SoundsManager.PlaySound(SoundType.CHACHING, 1);

            UpdateGUI();
        }
        else
        {
            gc.OpenCoinsMenu();
        }
    }

    public void PlayPressed()
    {
        if (!isSelected)
        {
            return;
        }

        GameData.curCharacter = (int)characterType;
    }

}
