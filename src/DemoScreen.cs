/*
 * Runs the paywall panel for the demo build. Start sizes a centred window, builds scaled GUI
 * styles and textures, and in demo mode hooks Unibiller's events and initialises billing. Update
 * reopens the panel after 180 accumulated seconds while the manager reports the demo screen as
 * displayed, and runs a one-second cycle for the unlock button's pulse. OnGUI draws either the
 * full panel with unlock, close and restore buttons, or a corner icon that opens it. A confirmed
 * purchase or restore calls unlock, which clears the demo flag, saves and hides the panel.
 */
using UnityEngine;

public class DemoScreen : MonoBehaviour
{
    #region Private Variables

    Texture _demoScreenTexture;
    Texture _unlock;
    Texture _flower;

    GUISkin _skin;
    GUIStyle _HayLongButton;
    GUIStyle _HayButton;
    GUIStyle _Label;
    GUIStyle _LabeTitle;
    GUIStyle _alreadyPurchased;

    /// <summary>
    /// Seconds counted toward reopening the panel; ShowDemoScreen resets it, and Update resets it
    /// once it passes 180.
    /// </summary>
    float _timer;
    /// <summary>
    /// Cycles from 0 to 1 second while the panel is shown; OnGUI turns it into the highlight alpha.
    /// </summary>
    float _timerUnlockButton;

    /// <summary>
    /// Cleared by onBillerReady on a critical error, after which the unlock and restore buttons
    /// open an error dialog instead of calling Unibiller.
    /// </summary>
    bool purchasePossible = true;
    #endregion

    #region Public Variables

    public bool display;

    float windowHeight;
    float windowWidth;

    /// <summary>
    /// Assigned only in demo mode; the purchase, restore and completion handlers all compare
    /// against it.
    /// </summary>
    PurchasableItem unlockItem;

    public bool AmazonIdIsAvailable;

    #endregion

    void Start()
    {
        if (ASE_Tools.Available)
        {
            ASE_Flurry.Init(GameManager.Instance.TallariaSDK.FlurryApiKey);
        }
        // The season name is appended to style names, so only the dry variants are used.
        string season = Datas.Seasons.Dry.ToString();

        //Size
        float ratio = 1.3509235f;
        // Screen.height * 90 / 100 is integer arithmetic. On 1024x1024 the height is 921 and the
        // width 921 * 1.3509 ≈ 1244 is too wide. The width then becomes 921 and the height 921 /
        // 1.3509 ≈ 681.8, which keeps the aspect ratio.
        windowHeight = Screen.height * 90 / 100;
        windowWidth = windowHeight * ratio;
        if (windowWidth > Screen.width)
        {
            windowWidth = Screen.width * 90 / 100;
            windowHeight = windowWidth / ratio;
        }

        _skin = GameManager.Instance.CommonAssets.CommonMenuSkin;
        // Font sizes are 60% of the window height divided by 12, 14 or 16; a 972-pixel window
        // gives 583.2 / 12 = 48.6 for the buttons.
        _HayLongButton = LocalizationManager.Instance.AdaptFont(_skin.GetStyle("HayLongButton" + season), (windowHeight * 6f / 10f) * 1f / 12f);
        _HayButton = LocalizationManager.Instance.AdaptFont(_skin.GetStyle("HayButton" + season), (windowHeight * 6f / 10f) * 1f / 12f);
        _Label = LocalizationManager.Instance.AdaptFont(_skin.GetStyle("PayWall"), (windowHeight * 6f / 10f) * 1f / 16f);
        _LabeTitle = LocalizationManager.Instance.AdaptFont(_skin.GetStyle("PayWallTitle"), (windowHeight * 6f / 10f) * 1f / 14f);
        _LabeTitle.normal.textColor = Color.white;
        _alreadyPurchased = LocalizationManager.Instance.AdaptFont(_skin.GetStyle("PayWallAlready"), (windowHeight * 6f / 10f) * 1f / 16f);

        _demoScreenTexture = GameManager.Instance.CommonAssets.DemoTexture;
        _flower = GameManager.Instance.CommonAssets.Flower;
        // Indexed by the current language's enum value, so the array needs one texture per
        // language.
        _unlock = GameManager.Instance.CommonAssets.UnlockGame[(int)LocalizationManager.Instance.CurrentLanguage];

        // IAP initialisation
        if (GameManager.Instance.IsDemo)
        {
            // Handlers are attached before Initialise so that onBillerReady can record a critical
            // error.
            Unibiller.onBillerReady += onBillerReady;
            Unibiller.onTransactionsRestored += onTransactionsRestored;
            Unibiller.onPurchaseCancelled += onCancelled;
            Unibiller.onPurchaseFailed += onFailed;
            Unibiller.onPurchaseComplete += onPurchased;
            Unibiller.Initialise();

            // The first purchasable item is read right after Initialise and used as the unlock
            // product.
            unlockItem = Unibiller.AllPurchasableItems[0];
        }
    }

    void Update()
    {
        if (GameManager.Instance.DemoScreenDisplayed)
        {
            // When the panel is already showing, passing the threshold only restarts the count.
            if (_timer > 180f)
            {
                _timer = 0f;
                if (!display)
                {
                    display = true;
                }
            }
            else
            {
                _timer += Time.deltaTime;
            }
        }

        if (display)
        {
            // Wraps back to zero each second, giving a repeating 0-to-1 ramp.
            _timerUnlockButton += Time.deltaTime;
            if (_timerUnlockButton > 1f)
            {
                _timerUnlockButton = 0f;
            }
        }
    }

    private void OnGUI()
    {
        // While any of these holds, nothing is drawn, not even the corner icon.
        if((GameManager.Instance.CurrentPlayer && GameManager.Instance.CurrentPlayer.PlayStartAnim) ||
            MenuManager.Instance.MessageDisplayed ||
            GameManager.Instance.IsPauseMenuOpened)
            return;

        // Coordinates inside the group below are relative to this centred rect.
        Rect windowRect = new Rect((Screen.width - windowWidth) / 2, (Screen.height - windowHeight) / 2, windowWidth, windowHeight);

        if (display)
        {
            GUI.BeginGroup(windowRect);
            GUI.DrawTexture(new Rect(0, 0, windowWidth, windowHeight), _demoScreenTexture);

            // All positions are fractions of the window size, so text stays aligned with the
            // background texture at any resolution.
            Rect titleRect = new Rect(windowWidth * 0.565f, windowHeight * 0.02f, windowWidth * 0.435f, windowHeight * 0.17f);
            Rect contentRect1 = new Rect(windowWidth * 0.62f, windowHeight * 0.22f, windowWidth * 0.38f, windowHeight * 0.04f);
            Rect contentRect2 = new Rect(windowWidth * 0.62f, windowHeight * 0.22f + windowHeight * 0.09f, windowWidth * 0.38f, windowHeight * 0.04f);
            Rect contentRect3 = new Rect(windowWidth * 0.62f, windowHeight * 0.22f + windowHeight * 0.17f, windowWidth * 0.38f, windowHeight * 0.04f);

            GUI.Label(titleRect, LocalizationManager.Instance.GetString(LocalizationID.LANG_UNLOCK_DESC1), _LabeTitle);
            GUI.Label(contentRect1, LocalizationManager.Instance.GetString(LocalizationID.LANG_UNLOCK_DESC2), _Label);
            GUI.Label(contentRect2, LocalizationManager.Instance.GetString(LocalizationID.LANG_UNLOCK_DESC3), _Label);
            GUI.Label(contentRect3, LocalizationManager.Instance.GetString(LocalizationID.LANG_UNLOCK_DESC4), _Label);

            string text = LocalizationManager.Instance.GetString(LocalizationID.LANG_UNLOCK);

            // Triangle wave over the cycle: 0.25 gives 0.5, 0.5 gives 1, 0.75 gives 0.5, and 1
            // gives 0.
            float alpha = 0;
            if (_timerUnlockButton < 0.5f)
            {
                alpha = _timerUnlockButton * 2f;
            }
            else
            {
                alpha = 2f - 2 * _timerUnlockButton;
            }

            // The normal background is drawn opaque and the hover background over it with the
            // pulsing alpha. GUI.color is then restored so later drawing is not faded.
            GUI.DrawTexture(new Rect(windowWidth * 0.3f, windowHeight * 0.82f, windowWidth * 0.4f, windowHeight * 0.16f), _HayLongButton.normal.background);
            GUI.color = new Color(1, 1, 1, alpha);
            GUI.DrawTexture(new Rect(windowWidth * 0.3f, windowHeight * 0.82f, windowWidth * 0.4f, windowHeight * 0.16f), _HayLongButton.hover.background);
            GUI.color = new Color(1, 1, 1, 1);

            // Drawn with the label style on top of the two textures, so only the text shows.
            if (GUI.Button(new Rect(windowWidth * 0.3f, windowHeight * 0.82f, windowWidth * 0.4f, windowHeight * 0.16f), text, _skin.label))
            {
                if (!GameManager.Instance.CheckForInternetConnection())
                {
                    MessageWindow message = MenuManager.Instance.OpenDialog(LocalizationManager.Instance.GetString(LocalizationID.LANG_NO_INTERNET), false, false, false);
                }
                else
                {
                    // Logged before purchasePossible is checked, so attempts count even when
                    // billing failed to start.
                    ASE_Flurry.LogEvent("IAP Initiated");

                    if (purchasePossible)
                    {
                        Unibiller.initiatePurchase(unlockItem);
                    }
                    else
                    {
                        MenuManager.Instance.OpenDialog(LocalizationManager.Instance.GetString(LocalizationID.LANG_PURCHASE_IMPOSSIBLE), false, false, false);
                    }

                    // The panel closes and unpauses right away; the purchase outcome arrives later
                    // through the Unibiller callbacks.
                    ShowDemoScreen(false);
                }
            }

            // Both size values use windowWidth, so the button is square.
            if (GUI.Button(new Rect(windowWidth * 0.9f, windowHeight * 0.85f, windowWidth * 0.06f, windowWidth * 0.06f), string.Empty, _HayButton))
            {
                ShowDemoScreen(false);
            }
            // Drawn after the button so the cross sits on top of it.
            GUI.DrawTexture(new Rect(windowWidth * 0.9f, windowHeight * 0.85f, windowWidth * 0.06f, windowWidth * 0.06f), GameManager.Instance.CommonAssets.CrossIcon);

            // Builds one underscore per character of the label text; it is drawn over the same
            // rect below.
            string message2 = string.Empty;
            for (int i = 0; i < LocalizationManager.Instance.GetString(LocalizationID.LANG_ALRE_PURCHASE).Length; i++)
	        {
                message2 += "_";
	        }
            if (GUI.Button(new Rect(windowWidth * 0.05f, windowHeight * 0.9f, windowWidth * 0.2f, windowHeight * 0.1f), LocalizationManager.Instance.GetString(LocalizationID.LANG_ALRE_PURCHASE), _alreadyPurchased))
            {
                if (!GameManager.Instance.CheckForInternetConnection())
                {
                    MessageWindow message = MenuManager.Instance.OpenDialog(LocalizationManager.Instance.GetString(LocalizationID.LANG_NO_INTERNET), false, false, false);
                }
                else if (purchasePossible)
                {
                    // The result arrives in onTransactionsRestored.
                    Unibiller.restoreTransactions();
                }
                else
                {
                    MenuManager.Instance.OpenDialog(LocalizationManager.Instance.GetString(LocalizationID.LANG_PURCHASE_IMPOSSIBLE), false, false, false);
                }
            }
            GUI.Label(new Rect(windowWidth * 0.05f, windowHeight * 0.9f, windowWidth * 0.2f, windowHeight * 0.1f), message2);

            GUI.EndGroup();
        }
        else
        {
            // Short-circuit evaluation means the icon button is neither drawn nor clickable
            // without a current player.
            if (GameManager.Instance.CurrentPlayer && GUI.Button(new Rect(Screen.width * 0.9f, Screen.height * 0.125f, Screen.width * 0.1f, Screen.width * 0.1f), _unlock, _skin.label))
            {
                ShowDemoScreen(true);
            }
        }
    }

    /// <summary>
    /// Sets visibility and game pause together and restarts the reopen timer.
    /// </summary>
    public void ShowDemoScreen(bool show)
    {
        if(show)
        {
            ASE_Flurry.LogEvent("IAP Prompt");
        }

        display = show;
        GameManager.Instance.IsPaused = show;
        _timer = 0f;

        if (!show && !GameManager.Instance.IsDemo)
        {
            // Once the game is no longer a demo, hiding removes only this component, so the panel
            // cannot reappear.
            Destroy(this);
        }
    }

    void unlock()
    {
        // The flag is cleared before ShowDemoScreen, so that call destroys the component; saving
        // persists the unlock.
        GameManager.Instance.IsDemo = false;
        SaveManager.Instance.Save();

        ASE_Flurry.LogEvent("IAP Confirmed");
        ASE_Flurry.Stop();

        ShowDemoScreen(false);
    }

    #region GooglePlayAndAmazon

    void onBillerReady(UnibillState state)
    {
        // Only a critical error disables purchasing; every other state is just logged.
        if (state == UnibillState.CRITICAL_ERROR)
        {
            this.purchasePossible = false;
        }
        Debug.Log("onBillerReady:" + state);
    }

    void onTransactionsRestored(bool success)
    {
        // An unsuccessful restore produces no dialog.
        if (success)
        {
            Debug.Log("Transactions restored.");
            // Only a count of exactly one unlocks; any other count, including zero, shows the
            // impossible-purchase dialog.
            if(Unibiller.GetPurchaseCount(unlockItem) == 1)
            {
                unlock();
            }
            else
            {
                MessageWindow message = MenuManager.Instance.OpenDialog(LocalizationManager.Instance.GetString(LocalizationID.LANG_PURCHASE_IMPOSSIBLE), false, false, false);
            }
        }
    }

    void onPurchased(PurchasableItem item)
    {
        Debug.Log("Purchase OK: " + item.Id);
        Debug.Log(string.Format("{0} has now been purchased {1} times.", item.name, Unibiller.GetPurchaseCount(item)));

        // Matched by Id; completion of any other item is only logged.
        if (item.Id == unlockItem.Id)
        {
            unlock();
        }
    }

    void onCancelled(PurchasableItem item)
    {
        Debug.Log("Purchase cancelled: " + item.Id);
        ASE_Flurry.LogEvent("IAP Cancelled");
    }

    void onFailed(PurchasableItem item)
    {
        Debug.Log("Purchase failed: " + item.Id);
        // The panel was already closed by the click, so the dialog stands alone.
        MessageWindow message = MenuManager.Instance.OpenDialog(LocalizationManager.Instance.GetString(LocalizationID.LANG_PURCHASE_IMPOSSIBLE), false, false, false);
    }

    #endregion
}
