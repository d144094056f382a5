/*
 * Runs the in-game pause menu. Start flags the game as paused and the menu as open. OnGUI then
 * draws a column of five localized buttons or, after Help, a full-screen help image. Continue, an
 * outside click, the Save dialog's callback and Options each destroy only this component. Options
 * hands over to a new OptionsMenu object, and Quit saves and loads the intro scene after
 * confirmation.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {
    public int Depth;
	
    private GUIStyle _mainMenuStyle;
    protected GUISkin _skin;

	private string[] _menuButtonsTexts = { "Continue", "Save", "Help", "Options", "Quit" };
	
	private bool displayHelp= false;
	private float timerContinueText = 0f;
	
	// Use this for initialization
	void Start ()
    {
		GameManager.Instance.IsPaused = true;
		GameManager.Instance.IsPauseMenuOpened = true;
		
        this._skin = GameManager.Instance.CommonAssets.CommonMenuSkin;
        // The font size uses integer maths: at 1080 pixels, 1080*12/100 = 129, and 129/3 = 43.
        this._mainMenuStyle = LocalizationManager.Instance.AdaptFont(_skin.GetStyle("MainMenuButton"), Screen.height * 12/100/3);
		
		setButtonsText();
		
		// When LastPlayer is empty, the loop assigns each player in turn and so leaves the last
		// entry of Player. With no players it stays empty.
		if(GameManager.Instance.LastPlayer == string.Empty)
		{
			for(int i =0; i < GameManager.Instance.Player.Count; i ++)
			{
				GameManager.Instance.LastPlayer = GameManager.Instance.Player[i];	
			}
		}
	}
	
	/// <summary>
	/// The order must match the switch in OnGUI, from index 0 for Continue to 4 for Quit.
	/// </summary>
	void setButtonsText()
	{
        _menuButtonsTexts[0] = LocalizationManager.Instance.GetString(LocalizationID.LANG_CONTINUE);
        _menuButtonsTexts[1] = LocalizationManager.Instance.GetString(LocalizationID.LANG_SAVE);
        _menuButtonsTexts[2] = LocalizationManager.Instance.GetString(LocalizationID.LANG_HELP);
        _menuButtonsTexts[3] = LocalizationManager.Instance.GetString(LocalizationID.LANG_SETTINGS_TITLE);
        _menuButtonsTexts[4] = LocalizationManager.Instance.GetString(LocalizationID.LANG_QUIT);
	}
	
	void Update()
	{
		if(displayHelp)
		{
			// The timer wraps every 2 seconds. OnGUI shows the continue prompt only during the
			// first second, so the prompt blinks.
			timerContinueText += Time.deltaTime;
			
			if (timerContinueText > 2)
			{
				timerContinueText = 0;
			}
			
			// Any left click closes the help screen.
			if (Input.GetMouseButtonDown(0))
			{
				displayHelp = false;
			}
		}
	}
	
    void OnGUI()
    {
        GUI.depth = Depth;
		if(!displayHelp)
		{
			// The column spans 20% to 80% of the screen height. Buttons are 12% high but placed
			// every 11%, so neighbours overlap slightly.
			int Width = (Screen.width * 27 /100);
	        int Height = (Screen.height * 12 /100);
	        Rect buttonArea = new Rect((Screen.width - Width) / 2, Screen.height * 0.2F, Width, Screen.height * 0.6F);
			
			// Check s'il n'y a pas de messages.
			if(!MenuManager.Instance.MessageDisplayed)
			{
				// The check runs before BeginGroup because buttonArea is in screen coordinates,
				// while rectangles inside the group are relative to it.
				_checkOutsideClick(Event.current, buttonArea);

				GUI.BeginGroup(buttonArea);
				
	            for (int i = 0; i < this._menuButtonsTexts.Length; ++i)
	            {
	                int top = Screen.height * (i * 11)/100;
	                Rect r = new Rect(0, top, Width, Height);
	                if (GUI.Button(r, this._menuButtonsTexts[i], _mainMenuStyle))
	                {
						MenuManager.Instance.ClicButton();
	                    switch (i)
	                    {
	                        case 0: // Continue
								GameManager.Instance.IsPaused = false;
								GameManager.Instance.IsPauseMenuOpened = false;
	                            // Destroys only this component, not its GameObject.
	                            Destroy(this);
	                            break;
	                        case 1: // Save
								// The game stays paused until the saved dialog is dismissed. Its
								// callback unpauses, restarts the camera animation when
								// PlayStartAnim is set, and removes this menu.
								GameManager.Instance.IsPaused = true;
								GameManager.Instance.IsPauseMenuOpened = false;
	                            SaveManager.Instance.SavePlayer();
	                            MessageWindow w = MenuManager.Instance.OpenDialog(LocalizationManager.Instance.GetString(LocalizationID.LANG_SAVED), false, false, true);
	                            w.YesNoButtonClicked += delegate(bool a, string b)
	                            {
	                                GameManager.Instance.IsPaused = false;
									if(GameManager.Instance.CurrentPlayer.PlayStartAnim) {
										((Camera.main.GetComponent ("CameraController")) as CameraController).animation.enabled = true;
									}
	                                Destroy(this);
	                            };
	                            break;
	                        case 2: // Help
								displayHelp = true;
	                            break;
	                        // Leaves the pause flags as they are and passes control to a new
	                        // OptionsMenu object with IsInGame set.
	                        case 3: // Options
	                            GameObject Options = new GameObject();
	                            OptionsMenu OptionsMenu = Options.AddComponent("OptionsMenu") as OptionsMenu;
	                            OptionsMenu.IsInGame = true;
	                            Destroy(this);
	                            break;
	                        case 4: // Quit
								// The menu component remains while the confirmation is open, and
								// answering no changes nothing.
								GameManager.Instance.IsPaused = true;
	                            MessageWindow QuitWindow = MenuManager.Instance.OpenDialog(LocalizationManager.Instance.GetString(LocalizationID.LANG_POPUP_QUIT_ARE_YOU_SURE), false, true, true);
	                            QuitWindow.YesNoButtonClicked += onQuitYesNoConfirmation;
	                            break;
	                    }
	                }
	            }
				GUI.EndGroup();
			}
		}
		else
		{
			// The shared DidacticielClic style is resized and turned white for this draw. Its text
			// colour is put back afterwards, but the font size stays changed.
			_skin.GetStyle("DidacticielClic").fontSize = Screen.height *1/18;
			Color save = _skin.GetStyle("DidacticielClic").normal.textColor;
			_skin.GetStyle("DidacticielClic").normal.textColor = Color.white; 
			
			// The help image is chosen by the current language's index, scaled to the full screen
			// height and centred horizontally.
			GUI.DrawTexture(new Rect(Screen.width/2 - Screen.height*1.3854251f/2, 0, Screen.height*1.3854251f, Screen.height),MenuManager.Instance.MenuAssets.HelpScreen[(int)LocalizationManager.Instance.CurrentLanguage]);
			Rect zoneTextWarrning = new Rect(0, Screen.height*90/100, Screen.width, Screen.height*10/100);
			if(timerContinueText < 1f)
			{
				GUI.Label (zoneTextWarrning, LocalizationManager.Instance.GetString(LocalizationID.LANG_CLICK_TO_CONTINUE), _skin.GetStyle("DidacticielClic"));
			}
			
			_skin.GetStyle("DidacticielClic").normal.textColor = save;
		}
	}
	
	/// <summary>
	/// Confirming saves the player before loading the intro scene. Declining leaves the game paused,
	/// in the pause menu.
	/// </summary>
	void onQuitYesNoConfirmation(bool answer, string text)
    {
        if (answer)
        {
			GameManager.Instance.IsPaused = false;
			GameManager.Instance.IsPauseMenuOpened = false;
			SaveManager.Instance.SavePlayer();
			GameManager.Instance.LoadScene("Farm_intro");
        }
        else
        {
        }
    }
	
	/// <summary>
	/// A mouse press outside the button column closes the menu like Continue. It also re-enables
	/// the camera animation when PlayStartAnim is set.
	/// </summary>
	void _checkOutsideClick(Event e, Rect rect)
	{
        if (e.type == EventType.MouseDown && !rect.Contains(e.mousePosition))
		{
			GameManager.Instance.IsPaused = false;
			GameManager.Instance.IsPauseMenuOpened = false;
			if(GameManager.Instance.CurrentPlayer.PlayStartAnim) {
				((Camera.main.GetComponent ("CameraController")) as CameraController).animation.enabled = true;
			}
			Destroy(this);
		}
	}
}
