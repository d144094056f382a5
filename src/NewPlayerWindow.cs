/*
 * Draws a profile-creation form with Unity's immediate-mode GUI: a title, a login field edited
 * through the touch-screen keyboard, and a row of buttons whose set and positions depend on
 * whether the account service is ready and whether a cancel button is allowed. OnGUI rebuilds the
 * whole layout on every GUI event from the screen size, keeping only the text and mode flags
 * between events. Creating a local profile goes through NewPlayerYesNoConfirmation, which
 * validates the name, adds and saves the player, and switches menu. The service button instead
 * adds a NuggetaSignupWindow and hides this form while that component exists.
 */
using UnityEngine;

public class NewPlayerWindow : MonoBehaviour
{
	private float						_width;
	private bool facebook;
	private float						_height;
	private bool						_createAccount;
	private Texture						_backgroundTexture;
	private Texture						_TextFieldBackground;
	private GUISkin						_skin;
	private GUIStyle					_HayLongButton;
	private GUIStyle					_HayLongButtonInactive;
	private GUIStyle					_HayButton;
	private GUIStyle					_label;
	/// <summary>
	/// The on-screen keyboard in use; _editingLogin marks that its text belongs to login.
	/// </summary>
	private TouchScreenKeyboard			_keyboard;
	private	bool						_editingLogin;
	private	bool						_editingPassword;
	private	NuggetaManager				_nuggetaManager;

	private	string						login = string.Empty;
	private	string						password = string.Empty;
	/// <summary>
	/// GUI depth of this window; the sign-up window it opens gets Depth - 1 so that it draws above.
	/// </summary>
	public		int						Depth = 50;
	/// <summary>
	/// When false, no cancel option is drawn, and confirming leads to the main menu instead of the
	/// profiles menu.
	/// </summary>
	public bool							CancelButton = true;
	/// <summary>
	/// True while this form is shown; false while the NuggetaSignupWindow added by the service
	/// button is present.
	/// </summary>
	private	bool						local = true;

	private void    Start()
	{
		CommonAssets CA = GameManager.Instance.CommonAssets;

		_backgroundTexture = CA.MessageWindowBackground[0];

		_skin = CA.CommonMenuSkin;

		_label = LocalizationManager.Instance.AdaptFont(_skin.label, Screen.height / 20);
		// Font sizes use integer arithmetic on the screen height. At a height of 720: 720*65/100 =
		// 468, *985/522 = 883, *11/100 = 97, then /3 = 32 for this button and /4 = 24 for the long
		// ones.
		_HayButton = LocalizationManager.Instance.AdaptFont(_skin.GetStyle("HayButtonDry"), Screen.height * 65 / 100 * 985 / 522 * 11 / 100 / 3);
		_HayLongButton = LocalizationManager.Instance.AdaptFont(_skin.GetStyle("HayLongButtonDry"), Screen.height * 65 / 100 * 985 / 522 * 11 / 100 / 4);
		_HayLongButtonInactive = LocalizationManager.Instance.AdaptFont(_skin.GetStyle("HayLongButtonInactiveDry"), Screen.height * 65 / 100 * 985 / 522 * 11 / 100 / 4);

		// Can be null when no NuggetaManager exists; the readiness checks below test it before
		// use.
		_nuggetaManager = FindObjectOfType(typeof(NuggetaManager)) as NuggetaManager;
	}

	private	void	Update()
	{
	}
	
	private void    OnGUI()
	{
		if (GameManager.Instance.IntroPlaying)
			return ;

		// The window is 65% of the screen height with a 1088:583 aspect. At height 720 it is 468
		// by about 873 pixels, and buttons are 11% of the width tall (about 96) and twice that
		// wide (about 192).
		_height = Screen.height * 65 / 100;
		_width = _height * (float)1088 / (float)583;


		float	vertical_size = _width * 11 / 100;
		float	horizontal_size = vertical_size * 2;


		GUI.depth = Depth;

		Rect	window_pos = new Rect((Screen.width - _width) / 2, (Screen.height - _height) / 2, _width, _height);
		GUI.DrawTexture(window_pos, _backgroundTexture);

		// The Nuggeta button hands over to the account window; once it is closed this form comes back.
		if (local == false && GetComponent<NuggetaSignupWindow>() == null)
			local = true;
		// Everything below is drawn only in local mode, so the form disappears while the sign-up
		// window is open.
		if (local == true)
		{
			// The button offsets are horizontal, in percent of the window width; smaller
			// values are used when there is no cancel button.
			float createButtonOffset = -50;
			// A button is 22% of the window width. With cancel, the slots span -50..-28, -25..-3
			// (cancel), 2..24 and 27..49 percent from the screen centre; without it, -40..-18,
			// -10..12 and 20..42.
			float accountButtonOffset = 2;
			float facebookButtonOffset = 27;
			if (!CancelButton)
			{
				createButtonOffset = -40;
				accountButtonOffset = -10;
				facebookButtonOffset = 20;
			}

			if (local == true)
			{
				GUI.Label(new Rect((Screen.width - _width * 0.75f) / 2, (Screen.height - _height * 0.28f) / 2 - _height * 0.37f, _width * 0.75f, _height * 0.75f), LocalizationManager.Instance.GetString(LocalizationID.LANG_PROFILES_CREATE_PROFILE_TITLE), _label);
			}
			GUI.Label(new Rect((Screen.width - _width) / 2, (Screen.height - _height * 0.05f) / 2, _width * 0.5f, _height * 0.15f), LocalizationManager.Instance.GetString(LocalizationID.LANG_LOGINNAME), _label);
			GUI.DrawTexture(new Rect((Screen.width - _width * 0.25f) / 2, (Screen.height - _height * 0.05f) / 2, _width * 0.5f, _height * 0.15f), MenuManager.Instance.MenuAssets.TextBox);
			// Events carrying the Return key skip the login field, which leaves them to the
			// create-button checks below; those treat a Return key-down like a click.
			if (UnityEngine.Event.current.keyCode != KeyCode.Return)
			{
                // Tapping the field opens the keyboard on the current text. While the keyboard
                // stays active, login mirrors its text on every GUI event, and editing ends once
                // it closes.
                if (GUI.Button(new Rect((Screen.width - _width * 0.25f) / 2, (Screen.height - _height * 0.05f) / 2, _width * 0.5f, _height * 0.15f), login, _label))
				{
					_keyboard = TouchScreenKeyboard.Open(login, TouchScreenKeyboardType.NamePhonePad, false, false, false, true, string.Empty);
					_editingLogin = true;
				}
				if (_keyboard != null && _keyboard.active)
				{
					if (_editingLogin == true)
						login = _keyboard.text;
				}
				else
					_editingLogin = false;
			}
			if (_createAccount) // Mot de passe
			{
				// In sign-up mode the create button calls SignUp only when both login and password
				// are filled; otherwise an inactive label takes its place.
				if (login != string.Empty && password != string.Empty)
				{
					if ((UnityEngine.Event.current.type == EventType.KeyDown && UnityEngine.Event.current.keyCode == KeyCode.Return) || GUI.Button(new Rect(Screen.width * 1 / 2 - _width * 30 / 100, window_pos.y + _height * 0.7f, horizontal_size, vertical_size), LocalizationManager.Instance.GetString(LocalizationID.LANG_CREATE), _HayLongButton))
					{
                        MenuManager.Instance.ClicButton();
                        _nuggetaManager.SignUp(login, password);
						facebook = false;
					}
				}
				else
				{
					if (_nuggetaManager && _nuggetaManager.IsReady)
						GUI.Label(new Rect(Screen.width * 1 / 2 - _width * 30 / 100, window_pos.y + _height * 0.7f, horizontal_size, vertical_size), LocalizationManager.Instance.GetString(LocalizationID.LANG_CREATE), _HayLongButtonInactive);
					else
						GUI.Label(new Rect(Screen.width * 1 / 2 - horizontal_size * 3 / 2, window_pos.y + _height * 0.7f, horizontal_size, vertical_size), LocalizationManager.Instance.GetString(LocalizationID.LANG_CREATE), _HayLongButtonInactive);
				}
				if (GUI.Button(new Rect(Screen.width * 1 / 2 - _width * 0 / 100, window_pos.y + _height * 0.7f, horizontal_size, vertical_size), LocalizationManager.Instance.GetString(LocalizationID.LANG_GAME_CANCEL), _HayLongButton))
				{
                    MenuManager.Instance.ClicButton();
                    // Cancel passes answer false, so only the menu switches and no player is
                    // added.
                    NewPlayerYesNoConfirmation(false, login, 1, password);
				}
			}
			else
			{
				// The create button is live only with a non-empty login; local mode needs no
				// password.
				if (login != string.Empty && (local == true || password != string.Empty))
				{
					if (local == false)
					{
						if ((UnityEngine.Event.current.type == EventType.KeyDown && UnityEngine.Event.current.keyCode == KeyCode.Return) || GUI.Button(new Rect(Screen.width * 1 / 2 + _width * createButtonOffset / 100, window_pos.y + _height * 0.7f, horizontal_size, vertical_size), LocalizationManager.Instance.GetString(LocalizationID.LANG_CREATE), _HayLongButton))
						{
							MenuManager.Instance.ClicButton();
							_nuggetaManager.LogIn(login, password);
							facebook = false;
						}
					}
					else
					{
						// With the service ready, the create button sits at createButtonOffset to leave room
						// for the service buttons; otherwise it is centred or shifted left for
						// cancel.
						if (_nuggetaManager && _nuggetaManager.IsReady){
							if ((UnityEngine.Event.current.type == EventType.KeyDown && UnityEngine.Event.current.keyCode == KeyCode.Return) || GUI.Button(new Rect(Screen.width * 1 / 2 + _width * createButtonOffset / 100, window_pos.y + _height * 0.7f, horizontal_size, vertical_size), LocalizationManager.Instance.GetString(LocalizationID.LANG_CREATE), _HayLongButton))
							{
								MenuManager.Instance.ClicButton();
								// Local profiles use account type 0 and no password, and go
								// through the name checks in NewPlayerYesNoConfirmation.
								NewPlayerYesNoConfirmation(true, login, 0, string.Empty);
							}
						}
						else if (CancelButton)
						{
							// Without the service, cancel sits to the right, so create moves left
							// by one and a half button widths; the pair is then symmetric about
							// the centre with a one-button gap.
							if ((UnityEngine.Event.current.type == EventType.KeyDown && UnityEngine.Event.current.keyCode == KeyCode.Return) || GUI.Button(new Rect(Screen.width * 1 / 2 - horizontal_size * 3 / 2, window_pos.y + _height * 0.7f, horizontal_size, vertical_size), LocalizationManager.Instance.GetString(LocalizationID.LANG_CREATE), _HayLongButton))
							{
								MenuManager.Instance.ClicButton();
								NewPlayerYesNoConfirmation(true, login, 0, string.Empty);
							}
						}
						else
						{
							// On its own, the button is centred, with its left edge half a button
							// width left of centre.
							if ((UnityEngine.Event.current.type == EventType.KeyDown && UnityEngine.Event.current.keyCode == KeyCode.Return) || GUI.Button(new Rect(Screen.width * 1 / 2 - horizontal_size / 2, window_pos.y + _height * 0.7f, horizontal_size, vertical_size), LocalizationManager.Instance.GetString(LocalizationID.LANG_CREATE), _HayLongButton))
							{
								MenuManager.Instance.ClicButton();
								NewPlayerYesNoConfirmation(true, login, 0, string.Empty);
							}
						}
					}
				}
				else
				{
					// The inactive label takes the same slot the active button would use in each
					// layout.
					if (_nuggetaManager && _nuggetaManager.IsReady)
						GUI.Label(new Rect(Screen.width * 1 / 2 + _width * createButtonOffset / 100, window_pos.y + _height * 0.7f, horizontal_size, vertical_size), LocalizationManager.Instance.GetString(LocalizationID.LANG_CREATE), _HayLongButtonInactive);
					else if (CancelButton)
						GUI.Label(new Rect(Screen.width * 1 / 2 - horizontal_size * 3 / 2, window_pos.y + _height * 0.7f, horizontal_size, vertical_size), LocalizationManager.Instance.GetString(LocalizationID.LANG_CREATE), _HayLongButtonInactive);
					else
						GUI.Label(new Rect(Screen.width * 1 / 2 - horizontal_size * 1 / 2, window_pos.y + _height * 0.7f, horizontal_size, vertical_size), LocalizationManager.Instance.GetString(LocalizationID.LANG_CREATE), _HayLongButtonInactive);
				}

				if (_nuggetaManager && _nuggetaManager.IsReady)
				{
					// Cancel removes only this component, not its GameObject, and clears the
					// menu's message flag.
					if (CancelButton && GUI.Button(new Rect(Screen.width * 1 / 2 - _width * 25 / 100, window_pos.y + _height * 0.7f, horizontal_size, vertical_size), LocalizationManager.Instance.GetString(LocalizationID.LANG_GAME_CANCEL), _HayLongButton))
					{
						MenuManager.Instance.ClicButton();
						MenuManager.Instance.MessageDisplayed = false;
						Destroy(this);
					}
					if (local == false && GUI.Button(new Rect(Screen.width * 1 / 2 + _width * accountButtonOffset / 100, window_pos.y + _height * 0.7f, horizontal_size, vertical_size), LocalizationManager.Instance.GetString(LocalizationID.LANG_SIGNUP), _HayLongButton))
					{
						MenuManager.Instance.ClicButton();
						_createAccount = true;
					}
					if (local == true && GUI.Button(new Rect(Screen.width * 1 / 2 + _width * accountButtonOffset / 100, window_pos.y + _height * 0.7f, horizontal_size, vertical_size), "Nuggeta", _HayLongButton))
					{
						MenuManager.Instance.ClicButton();
						local = false;
						// The sign-up window goes on this same GameObject, which is where the
						// check at the top of OnGUI looks for it.
						gameObject.AddComponent<NuggetaSignupWindow>().Depth = Depth - 1;
					}

					if (GUI.Button(new Rect(Screen.width * 1 / 2 + _width * facebookButtonOffset / 100, window_pos.y + _height * 0.7f, horizontal_size, vertical_size), LocalizationManager.Instance.GetString(LocalizationID.LANG_LOGFACEBOOK), _HayLongButton))
					{
						MenuManager.Instance.ClicButton();
						// The Facebook login is handed to the account service without closing this
						// window.
						_nuggetaManager.LogInFacebook();
						facebook = true;
					}
				}
				else if (CancelButton && GUI.Button(new Rect(Screen.width * 1 / 2 + horizontal_size * 1 / 2, window_pos.y + _height * 0.7f, horizontal_size, vertical_size), LocalizationManager.Instance.GetString(LocalizationID.LANG_GAME_CANCEL), _HayLongButton))
				{ 
					MenuManager.Instance.ClicButton();
					MenuManager.Instance.MessageDisplayed = false;
					Destroy(this);
				}
			}
		}
	}

	/// <summary>
	/// With answer true, an empty name opens a bad-name dialog, and for account type 0 a name
	/// already in the list opens a name-exists dialog. Otherwise the name becomes LastPlayer, is
	/// added only if new, the save is written, and the menu switches. With answer false, only the
	/// menu switches.
	/// </summary>
	private void	NewPlayerYesNoConfirmation(bool answer, string name, int accountType, string password)
	{
		if (answer == true)
		{
			if (name == string.Empty)
				MenuManager.Instance.OpenDialog(LocalizationManager.Instance.GetString(LocalizationID.LANG_POPUP_BADNAME), false, false, false);
			else if (accountType == 0 && GameManager.Instance.Player.Exists(e => e == name) == true)
				MenuManager.Instance.OpenDialog(LocalizationManager.Instance.GetString(LocalizationID.LANG_POPUP_EXISTNAME), false, false, false);
			else
			{
				GameManager.Instance.LastPlayer = name;
				// For other account types, an existing name is reused rather than added twice.
				if (GameManager.Instance.Player.Exists(e => e == name) == false)
					GameManager.Instance.AddPlayer(name, accountType, password);
                SaveManager.Instance.Save();
				if (CancelButton == true)
					MenuManager.Instance.GoToMenu("ProfilesMenu");
				else
					MenuManager.Instance.GoToMenu("MainMenu");
			}
		}
		else if (CancelButton == true)
			MenuManager.Instance.GoToMenu("ProfilesMenu");
		else
			MenuManager.Instance.GoToMenu("MainMenu");

	}
}
