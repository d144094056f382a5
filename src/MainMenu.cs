/*
 * Draws and runs the main menu. Start registers it as the current menu, sets up GameManager on the
 * first visit, loads the save and picks a last player. If there is no save or player, Start opens
 * a NewPlayerWindow; it also scales fonts and starts the demo's ad wrapper. OnGUI always draws the
 * background. The logo, welcome board, four main buttons, share button and more-apps button appear
 * only when first run is over and no NewPlayerWindow or CreditsMenu exists. Clicks load scenes or
 * open menus and dialogs, and dialog answers come back through the Confirmation handlers.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class MainMenu : BaseMenu
{
    private bool _continueAvailable;
    private bool _refreshContinue;
    private GUIStyle _mainMenuStyle;
    private GUIStyle _mainMenuInactiveStyle;
    private GUIStyle _label;

    private GUIStyle _facebook;

    /// <summary>
    /// The entries are Continue, New Game, Options and Credits in that order. OnGUI's switch uses
    /// the same index for each action, and setButtonsText replaces the texts with localized
    /// strings.
    /// </summary>
    private String[] _menuButtonsTexts = { "Continue", "New Game", "Options", "Credits" };
    /// <summary>
    /// Continue starts disabled; RefreshButtonState sets it from the save slot.
    /// </summary>
    private bool[] _menuButtonsActivated = { false, true, true, true };

    /// <summary>
    /// Assigned to GUI.depth. Unity draws OnGUI scripts with lower depth on top, so 100 keeps this
    /// menu behind GUI with lower values.
    /// </summary>
    public int Depth = 100;

    private bool _firstTime = true;

    private AudioSource musicBox;

    #region Unity

    private void Start()
    {
        // Set the current menu so we can access it in public static functions calls
        MenuManager.Instance.CurrentMenu = this;

        // FirstMenu is cleared after the first Init, so coming back to the main menu does not set
        // up GameManager again.
        if (MenuManager.Instance.FirstMenu)
        {
            GameManager.Instance.Init();
            MenuManager.Instance.FirstMenu = false;
        }

        _backgroundTexture = MenuManager.Instance.MenuAssets.MainMenuBackground;

        // A Unity object counts as false when it is missing or destroyed. In that case the scene's
        // CommonAssets is found and stored on GameManager.
        if(!GameManager.Instance.CommonAssets)
        {
            CommonAssets sprites = FindObjectOfType(typeof(CommonAssets)) as CommonAssets;
            GameManager.Instance.CommonAssets = sprites;
        }

        // Get the skin related to this specific menu
        _skin = GameManager.Instance.CommonAssets.CommonMenuSkin;

        // A failed load counts as a first run, which keeps the menu hidden in OnGUI until a player
        // is created.
        _firstTime = !SaveManager.Instance.Load();

        RefreshButtonState();

        // The for loop is the body of the if. With no last player it assigns each entry in turn,
        // so it ends on the list's final name; an empty list leaves the value empty.
        if (GameManager.Instance.LastPlayer == string.Empty)
        for (int i = 0; i < GameManager.Instance.Player.Count; i++)
            GameManager.Instance.LastPlayer = GameManager.Instance.Player[i];

        // The window is added to this GameObject with CancelButton set to false; just by existing,
        // it hides the main buttons in OnGUI.
        if (_firstTime || GameManager.Instance.LastPlayer == string.Empty)
        {
            NewPlayerWindow window = gameObject.AddComponent<NewPlayerWindow>();
            window.CancelButton = false;
        }

        // Font sizes use integer math: on a 1080-high screen, 1080*12/100 = 129, then /3 = 43 for
        // both button styles.
        _mainMenuStyle = LocalizationManager.Instance.AdaptFont(_skin.GetStyle("MainMenuButton"), Screen.height * 12 / 100 / 3);
        _mainMenuInactiveStyle = LocalizationManager.Instance.AdaptFont(_skin.GetStyle("MainMenuButtonInactive"), Screen.height * 12 / 100 / 3);
        _label = LocalizationManager.Instance.AdaptFont(_skin.label, Screen.height * 0.4f/11);
        // The share font follows screen width: a 1920-wide screen gives 480, then 160 after
        // *67/200, then 40.
        _facebook = LocalizationManager.Instance.AdaptFont(_skin.GetStyle("Facebook"), Screen.width * 25 / 100 * 67 / 200 / 4f);


        // PLAYER PROFILE
        SaveManager.Instance.LoadLastPlayer();

        // Needs an object in the scene named MusicIntro with an AudioSource; Update starts it
        // later.
        musicBox = GameObject.Find("MusicIntro").GetComponent<AudioSource>();

        // Advertising
        if (GameManager.Instance.IsDemo && ASE_Tools.Available && GameManager.Instance.CheckForInternetConnection())
        {
            // Set up only in demo builds when the tools are available and there is a connection.
            // The more-apps page cached here is what ShowMoreApps opens from the corner button.
            ASE_ChartBoost.Init(GameManager.Instance.TallariaSDK.ChartBoostAppID, GameManager.Instance.TallariaSDK.ChartBoostAppSignature);
            ASE_ChartBoost.CacheMoreApps();
        }

    }

    public void RefreshButtonState()
    {
        // A non-empty save slot for LastPlayer turns on Continue; an empty slot leaves the flag as
        // it was.
        if (!SaveManager.Instance.IsSlotEmpty(GameManager.Instance.LastPlayer))
            _continueAvailable = true;

        _menuButtonsActivated[0] = _continueAvailable;
        setButtonsText();
    }

    private void setButtonsText()
    {
        _menuButtonsTexts[0] = LocalizationManager.Instance.GetString(LocalizationID.LANG_CONTINUE);
        _menuButtonsTexts[1] = LocalizationManager.Instance.GetString(LocalizationID.LANG_START);
        _menuButtonsTexts[2] = LocalizationManager.Instance.GetString(LocalizationID.LANG_SETTINGS_TITLE);
        _menuButtonsTexts[3] = LocalizationManager.Instance.GetString(LocalizationID.LANG_CREDITS);
    }

    private void Update()
    {
        // Nothing runs while the intro is playing.
        if (GameManager.Instance.IntroPlaying)
            return;

        // Music
        if (musicBox != null && !musicBox.isPlaying && GameObject.Find("LoadingScreen") == null)
        {
            // Music starts only after the LoadingScreen object is gone, and whenever it stops it
            // restarts at the current MusicVolume.
            musicBox.volume = GameManager.Instance.MusicVolume;
            musicBox.Play();
        }
    }

    private void OnGUI()
    {
        GUI.depth = Depth;
        // Outside the intro, the background is drawn full height at a 1679:878 ratio and centered:
        // a 1080-high screen gives width 2065 at x -72.5.
        if (GameManager.Instance.IntroPlaying)
            return;

        // Main menu background
        GUI.DrawTexture(new Rect(Screen.width / 2 - Screen.height * 1679 / 878 / 2f, 0, Screen.height * 1679 / 878, Screen.height), _backgroundTexture);

        // FindObjectOfType runs on every OnGUI call. While a NewPlayerWindow or CreditsMenu
        // exists, or during first run, only the background is shown.
        if (!_firstTime && FindObjectOfType(typeof(NewPlayerWindow)) == null && FindObjectOfType(typeof(CreditsMenu)) == null)
        {
            if (_refreshContinue)
            {
                _refreshContinue = false;
                if (!SaveManager.Instance.IsSlotEmpty(GameManager.Instance.LastPlayer))
                {
                    _continueAvailable = true;

                    _menuButtonsActivated[1] = _continueAvailable;
                    setButtonsText();
                }
            }

            // Buttons zone
            int buttonsZoneWidth = Screen.width * 37 / 100;
            // The button zone is a full-height group, 37% of screen width and centered; each
            // button is 15% of screen height tall.
            int buttonsZoneHeight = Screen.height * 15 / 100;
            Rect buttonsZone = new Rect((Screen.width - buttonsZoneWidth) / 2, 0, buttonsZoneWidth, Screen.height);

            // Logo background
            int logoBackgroundHeight = Screen.height * 35 / 100;
            // The logo keeps a 1496:1014 ratio at 35% of screen height, 2% from the top.
            int logoBackgroundWidth = logoBackgroundHeight * 1496 / 1014;
            Rect logoBackgroundRect = new Rect((Screen.width - logoBackgroundWidth) / 2, Screen.height * 2 / 100, logoBackgroundWidth, logoBackgroundHeight);
            GUI.DrawTexture(logoBackgroundRect, MenuManager.Instance.MenuAssets.LogoTexture);

            if (!MenuManager.Instance.MessageDisplayed)
            {
                // The welcome board is a square 40% of screen height, placed in the bottom-left
                // corner.
                float heightBoard = Screen.height*0.4f;
                float widthBoard = heightBoard*1;
                GUI.BeginGroup(new Rect(0, Screen.height - heightBoard, widthBoard, heightBoard));

                GUI.DrawTexture(new Rect(0, 0,widthBoard, heightBoard), MenuManager.Instance.MenuAssets.WelcomeBoard);
                // GUI.matrix is saved before the board's contents are rotated by -4.5 degrees
                // around a point near its top. It is restored after the profiles button so the
                // rotation does not affect later drawing.
                Matrix4x4 matrix4X4 = GUI.matrix;
                GUIUtility.RotateAroundPivot(-4.5F, new Vector2(widthBoard / 2, heightBoard * 0.1f + heightBoard * 0.3f / 2));
        
                // Names longer than 15 characters are cut to their first 15. The non-breaking
                // space keeps "!" on the same line as the name.
                if (GameManager.Instance.LastPlayer.Length > 15)
                    GUI.Label(new Rect(widthBoard*5/100, heightBoard*0.15f,widthBoard*90/100, heightBoard*0.3f),
                        LocalizationManager.Instance.GetString(LocalizationID.LANG_WELCOME) + " " +
                        GameManager.Instance.LastPlayer.Substring(0, 15) + "\u00A0!", _label);
                else
                    GUI.Label(new Rect(widthBoard * 5 / 100, heightBoard * 0.15f, widthBoard * 90 / 100, heightBoard * 0.3f),
                        LocalizationManager.Instance.GetString(LocalizationID.LANG_WELCOME) + " " +
                        GameManager.Instance.LastPlayer + "\u00A0!", _label);

                if (GUI.Button(new Rect((widthBoard - widthBoard*0.8f) / 2, heightBoard*0.4f, widthBoard*0.8f, heightBoard*0.2f), LocalizationManager.Instance.GetString(LocalizationID.LANG_PROFILES), _mainMenuStyle))
                {
                    MenuManager.Instance.ClicButton();
                    MenuManager.Instance.GoToMenu("ProfilesMenu");
                }
                GUI.matrix = matrix4X4;
                GUI.EndGroup();

            }
            GUI.BeginGroup(buttonsZone);

            if (!MenuManager.Instance.MessageDisplayed) // Si y'a pas un message d'erreur d'affiché.
            {

                for (int i = 0; i < _menuButtonsTexts.Length; i++)
                {
                    // Button tops sit at 37, 51, 65 and 79 percent of screen height; on a
                    // 1080-high screen that is 399, 550, 702 and 853.
                    int heightButton = Screen.height * (37 + i * 14) / 100;
                    Rect positionButton = new Rect(0, heightButton, buttonsZoneWidth, buttonsZoneHeight);

                    if (_menuButtonsActivated[i])
                    {
                        if (GUI.Button(positionButton, _menuButtonsTexts[i], _mainMenuStyle))
                        {
                            MenuManager.Instance.ClicButton();
                            switch (i)
                            {
                                case 0: // CONTINUE
                                    // Continue sets LoadToDo to true before loading Farm; New Game
                                    // sets it to false before loading IntroBD.
                                    SaveManager.Instance.LoadToDo = true;
                                    GameManager.Instance.LoadScene("Farm");
                                    break;
                                case 1: // NEW GAME
                                    // If there is a save to continue, New Game asks for
                                    // confirmation first; a yes goes to onStartYesNoConfirmation.
                                    if(_continueAvailable)
                                    {
                                        MessageWindow popup = MenuManager.Instance.OpenDialog(LocalizationManager.Instance.GetString(LocalizationID.LANG_POPUP_NO_CONTINUE), false, true, true);
                                        popup.YesNoButtonClicked += onStartYesNoConfirmation;
                                    }
                                    else
                                    {
                                        SaveManager.Instance.LoadToDo = false;
                                        GameManager.Instance.LoadScene("IntroBD");
                                    }
                                    break;
                                case 2: // OPTIONS
                                    MenuManager.Instance.GoToMenu("OptionsMenu");
                                    break;
                                case 3: // CREDITS
                                    // Adding CreditsMenu hides these buttons, through the check
                                    // above, until that component destroys itself.
                                    gameObject.AddComponent<CreditsMenu>();
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // Inactive entries are drawn as labels, so they cannot be clicked.
                        GUI.Label(positionButton, _menuButtonsTexts[i], _mainMenuInactiveStyle);
                    }
                }
            }

            // Fin du groupe des boutons
            GUI.EndGroup();

            // The share banner is 17.5% of screen width at a 200:67 ratio, set in 2.5% from the
            // top-left corner. Its button covers the right two thirds.
            Rect fbRect = new Rect(Screen.width * 0.025f, Screen.height * 0.025f, Screen.width * 0.175f, Screen.width * 0.175f * 67 / 200);
            GUI.BeginGroup(fbRect);
            GUI.DrawTexture(new Rect(0, 0, fbRect.width, fbRect.height), CommonAssets.Instance.Facebook);
            if (GUI.Button(new Rect(fbRect.width / 3, 0, fbRect.width * 2 / 3, fbRect.height), LocalizationManager.Instance.GetString(LocalizationID.LANG_FCB_SHARE), _facebook))
            {
                Application.OpenURL(GameManager.Instance.TallariaSDK.FacebookLink);
            }
            GUI.EndGroup();

            // Advertising
            if (GameManager.Instance.IsDemo)
            {
                // DisplayIcon only draws the pressed, hover or idle look; the textless
                // Didacticiel-styled button on the same rect handles the click. GUI.Button is
                // evaluated before ASE_Tools.Available, so the button is processed either way. No
                // group is open here, so the rects are in screen coordinates.
                DisplayIcon(new Rect(Screen.width - Screen.height * 0.225f, Screen.height * 0.775f, Screen.height * 0.2f, Screen.height * 0.2f), CommonAssets.Instance.MoreApps);

                if (GUI.Button(new Rect(Screen.width - Screen.height * 0.225f, Screen.height * 0.775f, Screen.height * 0.2f, Screen.height * 0.2f), string.Empty, _skin.GetStyle("Didacticiel"))
                    && ASE_Tools.Available)
                {
                    ASE_ChartBoost.ShowMoreApps();
                }
            }
        }
    }

    private void onStartYesNoConfirmation(bool answer, string text)
    {
        if (answer)
        {
            // Deletes the last player's save, then starts over from the intro with LoadToDo set to
            // false.
            SaveManager.Instance.deleteOnDevice(GameManager.Instance.LastPlayer);

            SaveManager.Instance.LoadToDo = false;

            GameManager.Instance.LoadScene("IntroBD");
        }
    }

    private void onQuitYesNoConfirmation(bool answer, string text)
    {
        if (answer && !Application.isEditor)
        {
            Process.GetCurrentProcess().Kill();
        }
    }

    private void onConfirmation(bool answer, string text)
    {
        // A yes reloads the main menu.
        if (answer)
            MenuManager.Instance.GoToMenu("MainMenu");
    }

    private void onNewPlayerYesNoConfirmation(bool answer, string name)
    {
        if (answer)
        {
            // An empty name puts the menu back into first-run state and shows the bad-name dialog;
            // confirming that dialog reloads the main menu.
            if (name == string.Empty)
            {
                _firstTime = true;

                MessageWindow popup = MenuManager.Instance.OpenDialog(LocalizationManager.Instance.GetString(LocalizationID.LANG_POPUP_BADNAME), false, false, true);
                popup.YesNoButtonClicked += onConfirmation;
            }
            else
            {
                // A valid name becomes the last player, is added to the player list and is saved,
                // after which OnGUI shows the menu.
                GameManager.Instance.LastPlayer = name;
                GameManager.Instance.Player.Add(name);

                SaveManager.Instance.Save();

                _firstTime = false;
            }
        }
    }

    /// <summary>
    /// Display an boutton image
    /// </summary>
    private bool DisplayIcon(Rect rect, Texture icon)
    {
        // Button[0] is the idle face, Button[1] is a hover overlay drawn on top of it, and
        // Button[2] is the pressed face.
        Texture sprite = CommonAssets.Instance.Button[0];
        // The icon is square, half the rect's width, and set in 23% from the rect's top-left
        // corner.
        Rect iconRect = new Rect(rect.x + rect.width * 0.23f, rect.y + rect.height * 0.23f, rect.width * 0.5f, rect.width * 0.5f);

        // Input.mousePosition has its origin at the bottom left, so y is flipped to compare with
        // the top-left GUI rect. This matches only when the rect is in screen coordinates, outside
        // any group.
        if (rect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && Input.GetMouseButton(0))
        {
            GUI.DrawTexture(rect, CommonAssets.Instance.Button[2]);
            GUI.DrawTexture(iconRect, icon);

            // Returns true only while the button is pressed; that branch draws the icon itself
            // before returning.
            return true;
        }
        else if (rect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
        {
            GUI.DrawTexture(rect, sprite);
            GUI.DrawTexture(rect, CommonAssets.Instance.Button[1]);
        }
        else
        {
            GUI.DrawTexture(rect, sprite);
        }

        GUI.DrawTexture(iconRect, icon);
        return false;
    }

    #endregion Unity
}
