/*
 * Runs the screen shown after a run ends. Each call to Open resets the share panel; when the
 * player comes from no menu, it picks which offers to pop up: a free loot crate or its countdown
 * on the right, a rewarded video or rate-us prompt on the left, a paid character in the center, or
 * the share menu. Coming back from the loot crate menu instead lengthens the crate cooldown and
 * reschedules local notifications. Button handlers then act on the offer shown:
 * BuyCharacterPressed and PurchaseSucceeded use the character Open chose through activeChar, and
 * the sign-in panel holds a pending leaderboard or achievements request until DoSignIn runs it.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Cloud.Analytics;


public class DeathMenuController : MonoBehaviour
{
    public Animation bottomButtonsAnim;
    public CoinText coinText;

    public RectTransform offerL;
    public Text offerLText;
    public Animation offerLAnim;

    public RectTransform offerR;
    public Text offerRText;
    public Animation offerRAnim;

    public RectTransform offerCenter;
    public Text offerCenterName;
    public Text offerCenterDescription;
    public Text offerCenterPrice;
    public Animation offerCenterAnim;

    public GameObject lootBoxButton;
    public GameObject rateUsButton;
    public GameObject videoButton;
    public GameObject sharingButton;
    public SampleTimerWiz rewardTimer;
    public AdsManager adManager;

    /// <summary>
    /// Paid characters: slot i is offered as CharacterType.MONEY + i and priced from store
    /// inventory index 4 + i.
    /// </summary>
    public GameObject[] characters;
    public GameObject charPlayButton;
    public GameObject charPayButton;
    public UnibillWiz unibill;

    public Animation shareVideoAnim;
    public Animation shareImageAnim;
    public Animation shareOffersAnim;
    public GameObject screenshotThumbnailQuad;

    public GameObject signInPanel;

    private Vector3 initialPos;
    private float lastAdTime;

    /// <summary>
    /// Character picked by the last character offer in Open; BuyCharacterPressed and
    /// PurchaseSucceeded both read it, so a purchase unlocks whatever Open last picked.
    /// </summary>
    private CharacterType activeChar;
    /// <summary>
    /// True once the crate countdown is on screen, so OnEnable and OnApplicationPause rewrite its
    /// text with the current time left. Open clears it.
    /// </summary>
    private bool isShowingTimer;
    private bool sharingIsOpen;

    /// <summary>
    /// Counts consecutive opens that offered a rewarded video; see the check in Open. OnAdDone
    /// resets it, and so does Open's coin-flip branch.
    /// </summary>
    private int adOfferedInARow;
    /// <summary>
    /// These counters live only on this component and are sent as parameters of the watchedVidAd
    /// and openedLootBox analytics events.
    /// </summary>
    private int numLootboxOffers;
    private int numVidOffers;
    private int numVidWatched;
    private int numLootboxOpened;

    private enum SignInAction
    {
        NONE,
        LEADERBOARD,
        ACHIEVEMENTS
    }

    /// <summary>
    /// Request to run once the player confirms the sign-in panel; NONE means DoSignIn just
    /// connects.
    /// </summary>
    private SignInAction deferredSignInAction;

    // Use this for initialization
    void Start()
    {
        initialPos = offerL.position;
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Toggles the share panel. Opening shows the video button only when RecordingManager reports a
    /// new recording, always shows the image button, and slides the offers up. Closing plays the
    /// out animation only for buttons that are active, then slides the offers down.
    /// </summary>
    public void OpenShareMenu()
    {
        if (!sharingIsOpen)
        {
            shareVideoAnim.gameObject.SetActive(false);
            shareImageAnim.gameObject.SetActive(false);
            if (RecordingManager.Instance.HasNewRecording())
            {
                shareVideoAnim.gameObject.SetActive(true);
                shareVideoAnim.Play("shareVidAnim");
            }

            shareImageAnim.gameObject.SetActive(true);
            shareImageAnim.Play("shareImageAnim");

            sharingIsOpen = true;
            shareOffersAnim.Play("offersUpAnim");
        }
        else
        {
            sharingIsOpen = false;

            if (shareImageAnim.gameObject.activeSelf)
            {
                shareImageAnim.Play("shareImageAnimOut");
            }

            if (shareVideoAnim.gameObject.activeSelf)
            {
                shareVideoAnim.Play("shareVidAnimOut");
            }

            shareOffersAnim.Play("offersDownAnim");
        }
    }

    /// <summary>
    /// lastMenuType is the menu the player came from. NONE picks new offers, LOOTBOX restarts the
    /// crate cooldown, and any other value only resets the share panel and flags.
    /// </summary>
    public void Open(MenuType lastMenuType)
    {
        sharingButton.SetActive(false);
        shareVideoAnim.gameObject.SetActive(false);
        shareImageAnim.gameObject.SetActive(false);
        sharingButton.SetActive(true);
        shareOffersAnim.Play("offersResetAnim");
        sharingIsOpen = false;
        isShowingTimer = false;

        if (lastMenuType == MenuType.NONE)
        {
            bottomButtonsAnim.Play();

            offerL.gameObject.SetActive(false);
            offerR.gameObject.SetActive(false);
            offerCenter.gameObject.SetActive(false);

            // When the crate is ready, the crate offer always shows, and a video offer is added if
            // one can play. Otherwise at most one of video, rate-us, character or share is
            // offered; the countdown shows beside video and rate-us, and alone when nothing else
            // is picked.
            if (rewardTimer.IsTimerUp())
            {
                ShowLootBoxOffer();
                if (adManager.IsAdAvailable())
                {
                    ShowRewardedAdOffer();
                }
            }
            else
            {
                // Videos are offered on up to three opens in a row. Trace: the counter goes 0, 1,
                // 2, 3 over three offers; at 3, 3 % 3 == 0 skips the video, and it stays at 3
                // until the coin flip below or OnAdDone resets it to 0. Random.Range(0, 2) returns
                // 0 or 1, so each flip is even odds.
                if (adManager.IsAdAvailable() && (adOfferedInARow == 0 || (adOfferedInARow % 3) != 0))
                {
                    adOfferedInARow++;
                    ShowRewardedAdOffer();
                    ShowLootBoxTimer();
                }
                else if (UnityEngine.Random.Range(0, 2) == 0)
                {
                    adOfferedInARow = 0;

                    // Rate-us needs the player never to have tapped it, more than two sessions,
                    // and a further even-odds draw.
                    if (GameData.tappedRateUs == 0 && GameData.numSessions > 2 && UnityEngine.Random.Range(0, 2) == 0)
                    {
                        ShowRateUsOffer();
                        ShowLootBoxTimer();
                    }
                    else if (UnibillWiz.isConnected && UnityEngine.Random.Range(0, 2) == 0 &&
                        (
                            !GameData.IsCharacterUnlocked(CharacterType.MONEY) ||
                            !GameData.IsCharacterUnlocked(CharacterType.RAMBO) ||
                            !GameData.IsCharacterUnlocked(CharacterType.JASON) ||
                            !GameData.IsCharacterUnlocked(CharacterType.TRUCKER) ||
                            !GameData.IsCharacterUnlocked(CharacterType.ROBOT)
                        ))
                    {
                        // Keeps drawing random slots until it finds a locked paid character. This
                        // ends because the condition above proves at least one of the five is
                        // still locked. Slot i maps to CharacterType.MONEY + i, so the characters
                        // array must be ordered to match.
                        int charIndx = -1;
                        while (charIndx == -1)
                        {
                            int indx = UnityEngine.Random.Range(0, characters.Length);
                            if (!GameData.IsCharacterUnlocked(CharacterType.MONEY + indx))
                            {
                                charIndx = indx;
                                activeChar = CharacterType.MONEY + indx;
                                ShowCharacterOffer(charIndx);
                                break;
                            }
                        }
                    }
                    else
                    {
                        StartCoroutine(ShowShareMenuOffer());
                    }
                }
                else
                {
                    ShowLootBoxTimer();
                }
            }
        }
        else if (lastMenuType == MenuType.LOOTBOX)
        {
            // Each crate opened lengthens the next wait: opens 1 to 5 give 3, 6, 30, 60 and 180
            // minutes, and every later open gives 360 minutes.
            GameData.numLootBoxesOpened++;

            int timer = 0;
            if (GameData.numLootBoxesOpened == 1)
            {
                timer = 3;
            }
            else if (GameData.numLootBoxesOpened == 2)
            {
                timer = 6;
            }
            else if (GameData.numLootBoxesOpened == 3)
            {
                timer = 30;
            }
            else if (GameData.numLootBoxesOpened == 4)
            {
                timer = 60;
            }
            else if (GameData.numLootBoxesOpened == 5)
            {
                timer = 60 * 3;
            }
            else
            {
                timer = 60 * 6;
            }

            rewardTimer.SetTimerMinutes(timer);

            // Pending reminders are cleared first so only the new set remains. timer * 60 turns
            // minutes into seconds, the unit of the one-day and one-week delays; for example, the
            // second crate gives 6 * 60 = 360 seconds.
            SA_Singleton<UM_NotificationController>.instance.CancelAllLocalNotifications();
            GameController.ScheduleNotification("Your free Loot Crate is ready!", timer * 60);
            GameController.ScheduleNotification("Don't miss your free apocalypse-survival Loot Crate!", 60 * 60 * 24);
            GameController.ScheduleNotification("Hop, hop, hop, BLAM! Help! They're coming!!", 60 * 60 * 24 * 7);

            // The crate button stays hidden until a later Open finds the timer up and calls
            // ShowLootBoxOffer.
            lootBoxButton.SetActive(false);

            offerRText.text = "FREE" + Environment.NewLine
                             + "LOOT" + Environment.NewLine
                             + "IN" + Environment.NewLine
                             + rewardTimer.GetTimeLeftString();
        }
    }

    /// <summary>
    /// Opens the share menu 0.8 seconds after Open chose it.
    /// </summary>
    IEnumerator ShowShareMenuOffer()
    {
        yield return new WaitForSeconds(0.8f);
        OpenShareMenu();
    }

    /// <summary>
    /// Shows only characters[indx], switches to the pay button, and fills name, perks and a
    /// localized price from store index 4 + indx. An index above 4 leaves the texts as they were.
    /// </summary>
    void ShowCharacterOffer(int indx)
    {
        for (int i = 0; i < characters.Length; i++)
        {
            if (i == indx)
            {
                offerCenter.gameObject.SetActive(true);
                charPayButton.SetActive(true);
                charPlayButton.SetActive(false);
                characters[indx].SetActive(true);

                if (indx == 0)
                {
                    offerCenterName.text = "Mr. Money Bags";
                    offerCenterDescription.text = "Doubles value of coins picked up by ALL characters.";
                    offerCenterPrice.text = unibill.GetLocalizedPrice(4);
                }
                else if (indx == 1)
                {
                    offerCenterName.text = "Rocky";
                    offerCenterDescription.text = "Starts with the M16." + Environment.NewLine + "+10 M16 ammo for ALL characters.";
                    offerCenterPrice.text = unibill.GetLocalizedPrice(5);
                }
                else if (indx == 2)
                {
                    offerCenterName.text = "Hockey Fan";
                    offerCenterDescription.text = "Starts with Chainsaw." + Environment.NewLine + "+8 sec chainsaw for ALL characters.";
                    offerCenterPrice.text = unibill.GetLocalizedPrice(6);
                }
                else if (indx == 3)
                {
                    offerCenterName.text = "Bob the Defender";
                    offerCenterDescription.text = "Starts with Shotgun." + Environment.NewLine + "+4 Shotgun ammo for ALL characters.";
                    offerCenterPrice.text = unibill.GetLocalizedPrice(7);
                }
                else if (indx == 4)
                {
                    offerCenterName.text = "Kryton";
                    offerCenterDescription.text = "Starts with Laser Gun." + Environment.NewLine + "+5 Laser ammo for ALL characters.";
                    offerCenterPrice.text = unibill.GetLocalizedPrice(8);
                }
            }
            else
            {
                characters[i].SetActive(false);
            }
        }

        offerCenterAnim.Play();
    }

    /// <summary>
    /// Right-hand offer with an active crate button; the offer is counted for analytics.
    /// </summary>
    void ShowLootBoxOffer()
    {
        offerR.gameObject.SetActive(true);
        lootBoxButton.SetActive(true);
        offerRText.text = "FREE" + Environment.NewLine
                        + "LOOT";

        offerRAnim.Play();

        numLootboxOffers++;
        UnityAnalytics.CustomEvent("offeredLootBox", null);
    }

    /// <summary>
    /// Right-hand offer as a countdown with the crate button hidden. The text is a snapshot of the
    /// time left, refreshed only by OnEnable and OnApplicationPause.
    /// </summary>
    void ShowLootBoxTimer()
    {
        isShowingTimer = true;
        offerR.gameObject.SetActive(true);
        lootBoxButton.SetActive(false);

        offerRText.text = "FREE" + Environment.NewLine
                         + "LOOT" + Environment.NewLine
                         + "IN" + Environment.NewLine
                         + rewardTimer.GetTimeLeftString();

        offerRAnim.Play();
    }

    /// <summary>
    /// The left panel itself appears 0.4 seconds later through PlayLAnimLate.
    /// </summary>
    void ShowRewardedAdOffer()
    {
        rateUsButton.SetActive(false);
        videoButton.SetActive(true);

        offerLText.text = "EARN" + Environment.NewLine
                         + "$$";

        StartCoroutine(PlayLAnimLate());

        numVidOffers++;
        UnityAnalytics.CustomEvent("offeredVidAd", null);
    }

    /// <summary>
    /// Shares the left panel with the video offer, so the two buttons are toggled against each
    /// other.
    /// </summary>
    void ShowRateUsOffer()
    {
        rateUsButton.SetActive(true);
        videoButton.SetActive(false);

        offerLText.text = "RATE" + Environment.NewLine
                          + "US";

        StartCoroutine(PlayLAnimLate());
    }

    IEnumerator PlayLAnimLate()
    {
        yield return new WaitForSeconds(0.4f);

        offerL.gameObject.SetActive(true);
        offerLAnim.Play();
    }

    /// <summary>
    /// Same as PlayLAnimLate, but for the right panel after 0.2 seconds.
    /// </summary>
    IEnumerator PlayRAnimLate()
    {
        yield return new WaitForSeconds(0.2f);

        offerR.gameObject.SetActive(true);
        offerRAnim.Play();
    }

    /// <summary>
    /// Hides the left panel before the ad plays so the offer cannot be tapped again.
    /// </summary>
    public void ShowAd()
    {
        offerL.gameObject.SetActive(false);
        adManager.ShowAd();
    }

    /// <summary>
    /// Rewards 20 coins; coinText receives the balance before AddCoins along with the amount.
    /// Resetting adOfferedInARow lets videos be offered again on the next three opens.
    /// </summary>
    public void OnAdDone()
    {
        coinText.GetCoins(GameData.GetNumCoins(), 20);
        GameData.AddCoins(20);

        numVidWatched++;
        UnityAnalytics.CustomEvent("watchedVidAd",
            new System.Collections.Generic.Dictionary<string, object>
                {
                    { "numVidOffers", numVidOffers },
                    { "numVidWatched", numVidWatched }
                }
            );

        adOfferedInARow = 0;
    }

    public void OpenLootBox()
    {
        numLootboxOpened++;
        UnityAnalytics.CustomEvent("openedLootBox",
            new System.Collections.Generic.Dictionary<string, object>
                {
                    { "numLootboxOffers", numLootboxOffers },
                    { "numLootboxOpened", numLootboxOpened }
                }
            );

        GameController.GetGameController().OpenLootBoxMenu();
    }

    /// <summary>
    /// Setting tappedRateUs to 1 stops Open from offering rate-us again. SendMessage calls a
    /// GoToAppUrl method on components of this GameObject.
    /// </summary>
    public void RateUsPressed()
    {
        GameData.tappedRateUs = 1;
        SendMessage("GoToAppUrl");
        offerL.gameObject.SetActive(false);
        UnityAnalytics.CustomEvent("pressedRateUs", null);
    }

    /// <summary>
    /// Inventory indices 4 to 8 match the prices shown by ShowCharacterOffer; for any other
    /// activeChar nothing is bought.
    /// </summary>
    public void BuyCharacterPressed()
    {
        if (activeChar == CharacterType.MONEY)
        {
            unibill.BuyItemWithInventoryIndex(4);
        }
            else if (activeChar == CharacterType.RAMBO)
        {
            unibill.BuyItemWithInventoryIndex(5);
        }
            else if (activeChar == CharacterType.JASON)
        {
            unibill.BuyItemWithInventoryIndex(6);
        }
            else if (activeChar == CharacterType.TRUCKER)
        {
            unibill.BuyItemWithInventoryIndex(7);
        }
            else if (activeChar == CharacterType.ROBOT)
        {
            unibill.BuyItemWithInventoryIndex(8);
        }
    }

    /// <summary>
    /// Unlocks and selects the character Open last offered, then swaps the pay button for the play
    /// button.
    /// </summary>
    public void PurchaseSucceeded()
    {
        GameData.UnlockCharacter(activeChar);
        GameData.curCharacter = (int)activeChar;

        charPayButton.SetActive(false);
        charPlayButton.SetActive(true);
    }

    /// <summary>
    /// Refreshes the countdown text whenever the menu is shown again.
    /// </summary>
    void OnEnable()
    {
        if (isShowingTimer)
        {
            offerRText.text = "FREE" + Environment.NewLine
                          + "LOOT" + Environment.NewLine
                          + "IN" + Environment.NewLine
                          + rewardTimer.GetTimeLeftString();
        }
    }


    /// <summary>
    /// pauseStatus false means the app resumed, so the countdown text is refreshed.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus && isShowingTimer)
        {
            offerRText.text = "FREE" + Environment.NewLine
                         + "LOOT" + Environment.NewLine
                         + "IN" + Environment.NewLine
                         + rewardTimer.GetTimeLeftString();
        }
    }

    /// <summary>
    /// Without a connection, the request is stored and the sign-in panel is shown instead.
    /// </summary>
    public void ShowLeaderboard()
    {
        if (!GameServiceManager.Instance.IsConnected())
        {
            ShowSignInPopUp(SignInAction.LEADERBOARD);
        }
        else
        {
            GameServiceManager.Instance.ShowTopScores();
        }
    }

    public void ShowAchievements()
    {
        if (!GameServiceManager.Instance.IsConnected())
        {
            ShowSignInPopUp(SignInAction.ACHIEVEMENTS);
        }
        else
        {
            GameServiceManager.Instance.ShowAchievements();
        }
    }

    public void ShowRecordingUI()
    {
        Everyplay.ShowSharingModal();
    }

    private void ShowSignInPopUp(SignInAction signInAction)
    {
        signInPanel.SetActive(true);
        deferredSignInAction = signInAction;
    }

    private void HideSignInPopUp()
    {
        signInPanel.SetActive(false);
        deferredSignInAction = SignInAction.NONE;
    }

    /// <summary>
    /// Runs the stored request, or calls Connect when none is stored. In every case the panel is
    /// then hidden and the request cleared.
    /// </summary>
    public void DoSignIn()
    {
        switch (deferredSignInAction)
        {
            case SignInAction.LEADERBOARD:
                GameServiceManager.Instance.ShowTopScores();
                break;
            case SignInAction.ACHIEVEMENTS:
                GameServiceManager.Instance.ShowAchievements();
                break;
            default:
                GameServiceManager.Instance.Connect();
                break;
        }
        HideSignInPopUp();
    }

    public void CancelSignIn()
    {
        HideSignInPopUp();
    }
}
