/*
 * Plays one loot crate. StartLootBox resets it and plays the entry and pulse animations, and
 * OpenLootBox handles taps. GiveLoot picks and grants the reward once, ShowItemUIText fills in its
 * labels, and a tap after both have run plays the exit and returns to the weapons or death menu.
 * The flags touched and doneOpening carry this order, set by GiveLoot and ShowItemUIText
 * respectively, while randVal, the slot drawn, is shared by all three steps.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Crate sequence. items[0] is coins. Slots 1..5 are weapon trophies (UpgradeItemType slot + 3).
/// Characters start at slot 6 (CharacterType.GRANNY + slot − 6), and itemIsCharacter flags them.
/// </summary>
public class LootBox : MonoBehaviour
{
    public Animation lootBoxAnim;
    public Animation radialLightAnim;
    public GameObject radialLight;
    /// <summary>
    /// ResetLootBox deactivates and zero-scales every entry; itemIsCharacter needs an entry for
    /// each slot GiveLoot can draw.
    /// </summary>
    public GameObject[] items;
    public bool[] itemIsCharacter;
    public Text itemName;
    public Text description;
    public Text trophyCount;
    public GameController gc;
    public CoinText coinText;

    bool touched;
    bool doneOpening;

    /// <summary>
    /// Slot of the reward in items; 0 means coins.
    /// </summary>
    int randVal;

    /// <summary>
    /// Coins granted by the last GiveCoins call, shown by ShowItemUIText.
    /// </summary>
    int numCoins;

    /// <summary>
    /// Resetting here hides all items before the first crate.
    /// </summary>
    void Awake()
    {
        ResetLootBox();
    }

    // Use this for initialization
    void Start()
    {
    }

    public void StartLootBox()
    {
        ResetLootBox();
        lootBoxAnim.Play("CrateIn");
        lootBoxAnim.PlayQueued("CratePulse");
    }

    public void ResetLootBox()
    {
        radialLight.SetActive(false);
        itemName.text = string.Empty;
        description.text = string.Empty;
        trophyCount.text = string.Empty;

        foreach (GameObject item in items)
        {
            item.SetActive(false);
            // Multiplying by zero sets the scale to zero.
            item.transform.localScale *= 0;
        }

        touched = false;
        doneOpening = false;
    }

    void FinishLootBox()
    {
        Animation itemAnim = items[randVal].GetComponent<Animation>();
        itemAnim.Play("CrateItemOut");
        SoundsManager.PlaySound(SoundType.SWISH, 0.4f);

        radialLightAnim.Play("RadialLightOut");

        itemName.text = string.Empty;
        description.text = string.Empty;
        trophyCount.text = string.Empty;

        StartCoroutine(CloseLootBoxMenu());
    }

    /// <summary>
    /// Waits 0.7 seconds for the exit animations, then returns to the weapons menu if that was the
    /// previous menu, otherwise to the death menu.
    /// </summary>
    IEnumerator CloseLootBoxMenu()
    {
        yield return new WaitForSeconds(0.7f);

        if (GameController.lastMenuType == MenuType.WEAPONS)
        {
            gc.OpenWeaponsMenu();
        }
        else
        {
            gc.OpenDeathMenu();
        }
    }

    /// <summary>
    /// The first tap plays CrateOpen. Later taps do nothing until GiveLoot and ShowItemUIText have
    /// both run; after that, a tap closes the crate.
    /// </summary>
    public void OpenLootBox()
    {
        if (touched && doneOpening)
        {
            FinishLootBox();
        }
        else if(!touched)
        {
            lootBoxAnim.Play("CrateOpen");
        }
    }

    /// <summary>
    /// touched makes this run once per crate; ResetLootBox clears it.
    /// </summary>
    public void GiveLoot()
    {
        if (touched)
        {
            return;
        }

        touched = true;

        radialLight.SetActive(true);
        radialLightAnim.Play();

        // Even odds for coins, and the very first crate is always coins.
        randVal = Random.Range(0, 2);

        if (randVal == 0 || GameData.firstCrateDone == 0)
        {
            randVal = 0;
            GiveCoins();
        }
        else
        {
            // Count becomes 1 as soon as any weapon trophy set is incomplete or any of the six
            // trophy characters is locked, since the chain stops at the first match. It stays 0
            // only when all are done, and the reward then falls back to coins.
            int Count = 0;

            if (!GameData.IsDoneCollectingWeaponTrophy(UpgradeItemType.PISTOL))
            {
                Count++;
            }
            else if (!GameData.IsDoneCollectingWeaponTrophy(UpgradeItemType.M16))
            {
                Count++;
            }
            else if (!GameData.IsDoneCollectingWeaponTrophy(UpgradeItemType.SHOTGUN))
            {
                Count++;
            }
            else if (!GameData.IsDoneCollectingWeaponTrophy(UpgradeItemType.LASER))
            {
                Count++;
            }
            else if (!GameData.IsDoneCollectingWeaponTrophy(UpgradeItemType.ROCKET))
            {
                Count++;
            }
            else if (!GameData.IsCharacterUnlocked(CharacterType.GRANNY))
            {
                Count++;
            }
            else if (!GameData.IsCharacterUnlocked(CharacterType.FIREMAN))
            {
                Count++;
            }
            else if (!GameData.IsCharacterUnlocked(CharacterType.INDY))
            {
                Count++;
            }
            else if (!GameData.IsCharacterUnlocked(CharacterType.MOUNTIE))
            {
                Count++;
            }
            else if (!GameData.IsCharacterUnlocked(CharacterType.WIZARD))
            {
                Count++;
            }
            else if (!GameData.IsCharacterUnlocked(CharacterType.HAZMAT))
            {
                Count++;
            }


            if (Count == 0)
            {
                randVal = 0;
                GiveCoins();
            }
            else
            {
                bool foundUnfinished = false;

                // Redraws from slot 1 up to the last item until it hits an unfinished reward. This
                // ends only if the unfinished weapon or character found above has a slot in items,
                // so items must cover slots 1 to 11.
                while (!foundUnfinished)
                {
                    randVal = Random.Range(1, items.Length);
                    if (!itemIsCharacter[randVal])
                    {
                        if (!GameData.IsDoneCollectingWeaponTrophy((UpgradeItemType)(randVal + 3)))
                        {
                            foundUnfinished = true;
                            items[randVal].SetActive(true);
                            Animation itemAnim = items[randVal].GetComponent<Animation>();
                            itemAnim.Play();
                            // A weapon draw calls IncreasePickupLevel for the matching
                            // UpgradeItemType; ShowItemUIText runs afterwards and reads the
                            // updated state.
                            GameData.IncreasePickupLevel((UpgradeItemType)(randVal + 3));
                        }
                    }
                    else
                    {
                        if (!GameData.IsCharacterUnlocked(CharacterType.GRANNY + randVal - 6))
                        {
                            foundUnfinished = true;
                            items[randVal].SetActive(true);
                            Animation itemAnim = items[randVal].GetComponent<Animation>();
                            itemAnim.Play();
                            // A character draw unlocks the character at once.
                            GameData.UnlockCharacter(CharacterType.GRANNY + randVal - 6);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Marks the crate as done opening and fills the labels from randVal. For weapons and
    /// characters, trophyCount shows collected/needed after GiveLoot's grant. The description says
    /// the upgrade or character is unlocked when that is now true, and otherwise how many are
    /// needed.
    /// </summary>
    public void ShowItemUIText()
    {
        doneOpening = true;

        if (randVal == 0)
        {
            itemName.text = string.Empty + numCoins + " Coins";
        }
        else
        {
            if (!itemIsCharacter[randVal])
            {
                int needed = GameData.GetWeaponTrophiesNeeded((UpgradeItemType)(randVal + 3));
                trophyCount.text = string.Empty + GameData.GetWeaponTrophiesCollected((UpgradeItemType)(randVal + 3)) + "/" + needed;

                if (randVal == 1)
                {
                    itemName.text = "Magnum Round";
                    if (GameData.IsDoneCollectingWeaponTrophy((UpgradeItemType)(randVal + 3)))
                    {
                        description.text = "Upgrade Unlocked! Pistol Ammo Doubled!";
                    }
                    else
                    {
                        description.text = "Collect " + needed + " to upgrade the Pistol";
                    }
                }
                else if (randVal == 2)
                {
                    itemName.text = "M16 Clip";
                    if (GameData.IsDoneCollectingWeaponTrophy((UpgradeItemType)(randVal + 3)))
                    {
                        description.text = "Upgrade Unlocked! M16 Ammo Doubled!";
                    }
                    else
                    {
                        description.text = "Collect " + needed + " to upgrade the M16";
                    }
                }
                else if (randVal == 3)
                {
                    itemName.text = "Shotgun Shells";
                    if (GameData.IsDoneCollectingWeaponTrophy((UpgradeItemType)(randVal + 3)))
                    {
                        description.text = "Upgrade Unlocked! Shotgun Ammo Doubled!";
                    }
                    else
                    {
                        description.text = "Collect " + needed + " to upgrade the Shotgun";
                    }
                }
                else if (randVal == 4)
                {
                    itemName.text = "Laser Power Cell";
                    if (GameData.IsDoneCollectingWeaponTrophy((UpgradeItemType)(randVal + 3)))
                    {
                        description.text = "Upgrade Unlocked! Laser Ammo Doubled!";
                    }
                    else
                    {
                        description.text = "Collect " + needed + " to upgrade the Laser Cannon";
                    }
                }
                else if (randVal == 5)
                {
                    itemName.text = "Rocket";
                    if (GameData.IsDoneCollectingWeaponTrophy((UpgradeItemType)(randVal + 3)))
                    {
                        description.text = "Upgrade Unlocked! Rocket Ammo Doubled!";
                    }
                    else
                    {
                        description.text = "Collect " + needed + " to upgrade the Rocket Launcher";
                    }
                }
            }
            else
            {
                int needed = GameData.GetCharacterTrophiesNeeded(CharacterType.GRANNY + randVal - 6);
                trophyCount.text = string.Empty + GameData.GetCharacterTrophiesCollected(CharacterType.GRANNY + randVal - 6) + "/" + needed;

                if (GameData.IsCharacterUnlocked(CharacterType.GRANNY + randVal - 6))
                {
                    description.text = "Unlocked! Check character menu!";
                }
                else
                {
                    description.text = "Collect " + needed + " to unlock a special character!";
                }

                if (randVal == 6)
                {
                    itemName.text = "Walker";
                }
                else if (randVal == 7)
                {
                    itemName.text = "Flame";
                }
                else if (randVal == 8)
                {
                    itemName.text = "Biohazard Sign";
                }
                else if (randVal == 9)
                {
                    itemName.text = "Golden Chalice";
                }
                else if (randVal == 10)
                {
                    itemName.text = "Maple Leaf";
                }
                else if (randVal == 11)
                {
                    itemName.text = "Broomstick";
                }
            }
        }
    }

    /// <summary>
    /// The first crate gives 100 coins and sets firstCrateDone. Later crates give 50 + 10 × a draw
    /// of 0 to 6, so 50 to 110; for example, a draw of 3 gives 80. coinText gets the balance before
    /// the coins are added, and the data is then saved.
    /// </summary>
    void GiveCoins()
    {
        items[0].SetActive(true);
        Animation itemAnim = items[0].GetComponent<Animation>();
        itemAnim.Play();

        if (GameData.firstCrateDone == 0)
        {
            numCoins = 100;
            GameData.firstCrateDone = 1;
        }
        else
        {
            numCoins = 50 + Random.Range(0, 7) * 10;
        }

        coinText.GetCoins(GameData.GetNumCoins(), numCoins);
        GameData.AddCoins(numCoins);
        GameData.Save();
    }
}
