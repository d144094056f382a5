using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Manage Profiles menu
/// </summary>

public class ProfilesMenu : BaseMenu
{
	private Texture _BackgroundTexture;
	private Texture _mainMenuBackground;
	/// <summary>
	/// Viewer position
	/// </summary>
	private Vector2 scrollPosition = Vector2.zero;
	/// <summary>
	/// Depth for the gui
	/// </summary>
	public int Depth = 100;

	/// <summary>
	/// True when in main menu
	/// </summary>
	private bool inMenu;
	/// <summary>
	/// True when display by defaut the current player
	/// </summary>
	private bool currentPlayer;

	/// <summary>
	/// Main menu button GUI style
	/// </summary>
	private GUIStyle _mainMenuStyle;
	/// <summary>
	/// GUIStyle for players names
	/// </summary>
	private GUIStyle _namePlayer;
	/// <summary>
	/// GUI style for title
	/// </summary>
	private GUIStyle _titles;

	/// <summary>
	/// Cursor image
	/// </summary>
	public Texture cursorImage;

	// Use this for initialization
	private void Start()
	{
		_BackgroundTexture = MenuManager.Instance.MenuAssets.BackgroundTexture;
		_mainMenuBackground = MenuManager.Instance.MenuAssets.MainMenuBackground;

		_skin = GameManager.Instance.CommonAssets.CommonMenuSkin;
		// Adapt for language
		_mainMenuStyle = LocalizationManager.Instance.AdaptFont(_skin.GetStyle("MainMenuButton"), Screen.height * 12 / 100 / 3);
		_namePlayer = LocalizationManager.Instance.AdaptFont(_skin.GetStyle("NamePlayer"), Screen.height * 12 / 100 / 3);
		_titles = LocalizationManager.Instance.AdaptFont(_skin.GetStyle("Titles"), Screen.height * 12 / 100);
	}

	// Update is called once per frame
	private void Update()
	{
	}

	private void OnGUI()
	{
		// Set the depth
		GUISkin backSkin = GUI.skin;
		GUI.skin = _skin;
		GUI.depth = Depth;

		// The background keeps a 1679:878 ratio at full screen height and is centred. For example,
		// a height of 878 gives width 1679 and x = Screen.width/2 - 839.5.
		GUI.DrawTexture(new Rect((Screen.width / 2) - (Screen.height * 1679 / 878 / 2f), 0f, Screen.height * 1679 / 878, Screen.height), _mainMenuBackground);
		// Display the menu unless it is left, a dialog is displayed or the new player window is open
		if (!inMenu && !MenuManager.Instance.MessageDisplayed && FindObjectOfType(typeof(NewPlayerWindow)) == null)
		{
			// Dimensions des boutons et de la boîte
			int width = Screen.height * 3 * 11 / 100, height = Screen.height * 10 / 100;
			// The panel keeps a 1396:957 ratio. At a height of 1000, menuHeight is 850 and
			// menuWidth is 1239.
			int menuHeight = Screen.height * 85 / 100, menuWidth = (menuHeight * 1396 / 957);
			int scrollViewerWidth = Screen.height * 60 / 100, scrollViewerHeight = Screen.height * 40 / 100;
			// Half of the spare width on each side centres the scroll view inside the group.
			int sliderWidth = (menuWidth - scrollViewerWidth) / 2;
			int scrollViewerYStart = menuHeight * 17 / 100;

			Rect LocalisationMenu = new Rect(((Screen.width - menuWidth) / 2), Screen.height * 8 / 100, menuWidth, menuHeight);
			GUI.DrawTexture(LocalisationMenu, _BackgroundTexture);
			// The group starts lower (15% instead of 8%) than the drawn background, leaving room
			// for the title.
			LocalisationMenu = new Rect(((Screen.width - menuWidth) / 2), Screen.height * 15 / 100, menuWidth, menuHeight);

			// Localisation des éléments fixes (Title and Viewer border)
			Rect TitleLocalisation = new Rect(((Screen.width - menuWidth) / 2), Screen.height * 16 / 100, menuWidth, menuHeight / 10);
			GUI.Label(TitleLocalisation, LocalizationManager.Instance.GetString(LocalizationID.LANG_PROFILES), _titles);

			GUI.BeginGroup(LocalisationMenu);

			//Localisation de la viewScroll
			GUILayout.BeginArea(new Rect(sliderWidth, scrollViewerYStart, scrollViewerWidth, scrollViewerHeight));

			// Debut de la scrollView
			scrollPosition = GUILayout.BeginScrollView(scrollPosition);

			//Ajout de nom au player ds la view
			for(int i=0; i<GameManager.Instance.Player.Count; i++)
			{
				// Only the row matching LastPlayer is drawn as checked, and the flag is cleared
				// again after each row, so exactly that row shows as selected.
				if(GameManager.Instance.Player[i]== GameManager.Instance.LastPlayer)
				{
					currentPlayer = true;
				}
				// A checked toggle keeps returning true, so "!currentPlayer" makes only a click on
				// an unchecked row change LastPlayer. Clicking the checked row changes nothing,
				// and it is drawn checked again next frame.
				if (GUILayout.Toggle(currentPlayer, GameManager.Instance.Player[i], _namePlayer, GUILayout.Height(scrollViewerHeight / 7), GUILayout.Width(scrollViewerWidth * 93 / 100)) && !currentPlayer)
				{
					GameManager.Instance.LastPlayer = GameManager.Instance.Player[i];
					MenuManager.Instance.ClicButton();
				}
				GUILayout.Space(scrollViewerHeight / 25);
				currentPlayer = false;
			}

			// Fin de la scrollView
			GUILayout.EndScrollView();

			GUILayout.EndArea();
			//End menupartsInclude
			GUI.EndGroup();

			// Bouton New, Delete et Ok
			Rect RectButton = new Rect(((Screen.width - menuWidth) / 2) + (menuWidth * 13 / 100), Screen.height * 12 / 100 + (scrollViewerYStart + scrollViewerHeight) * 110 / 100, Screen.height, scrollViewerHeight / 2);
			GUI.BeginGroup(RectButton);
			Rect NewButton = new Rect(0, 0, width, height);
			if (GUI.Button(NewButton, LocalizationManager.Instance.GetString(LocalizationID.LANG_NEW), _mainMenuStyle))
			{
				MenuManager.Instance.ClicButton();
				var NewPlayerMenu = gameObject.AddComponent(typeof(NewPlayerWindow)) as NewPlayerWindow;
				//indicator
				NewPlayerMenu.CancelButton = true;
			}
			// Each gap between buttons is half of what is left after three buttons and two 13%
			// margins.
			Rect DeleteButton = new Rect(width + ((menuWidth - (width * 3) - (2 * menuWidth * 13 / 100)) / 2), 0, width, height);
			if (GUI.Button(DeleteButton, LocalizationManager.Instance.GetString(LocalizationID.LANG_PROFILES_DELETE), _mainMenuStyle))
			{
				MenuManager.Instance.ClicButton();
				// The confirmation dialog only opens when at least one profile exists.
				if(GameManager.Instance.Player.Count != 0 )
				{
					MessageWindow dialog = MenuManager.Instance.OpenDialog(LocalizationManager.Instance.GetString(LocalizationID.LANG_PROFILES_DELETE_PROFILE), false,true, true);
					dialog.YesNoButtonClicked += new MessageWindow.YesNoButtonClickedHandler(onDeletePlayerYesNoConfirmation);
				}

			}
			Rect OkButton = new Rect(2 * width + ((2 * ((menuWidth - (width * 3) - (2 * menuWidth * 13 / 100)) / 2))), 0, width, height);
			if (GUI.Button(OkButton, LocalizationManager.Instance.GetString(LocalizationID.LANG_POPUP_CONFIRM_OK), _mainMenuStyle))
			{
				MenuManager.Instance.ClicButton();
				// Save before leaving, so the chosen profile is kept.
				SaveManager.Instance.Save();
				MenuManager.Instance.GoToMenu("MainMenu");
			}
			GUI.EndGroup();
		}
		// Restore the previous skin so other GUI code is not drawn with this menu's skin.
		GUI.skin = backSkin;
	}

	/// <summary>
	/// Delete player yes no confirmation.
	/// </summary>
	/// <param name='answer'>
	/// Response.
	/// </param>
	/// <param name='name'>
	/// File name.
	/// </param>
	private void onDeletePlayerYesNoConfirmation(bool answer, string name)
	{
		if (answer)
		{
			// Keep the name before LastPlayer is reassigned, because the file deletion and list
			// removal below must target the deleted profile.
			string sav = GameManager.Instance.LastPlayer;
			if (GameManager.Instance.Player.Count > 1)
			{
				// otherPlayers returns the first entry whose name differs, or -1 if every entry
				// equals LastPlayer. In that case LastPlayer is left unchanged.
				if (otherPlayers(GameManager.Instance.LastPlayer) != -1)
				{
					// Delete the last player and change the lastPlayer.
					GameManager.Instance.LastPlayer = GameManager.Instance.Player[otherPlayers(GameManager.Instance.LastPlayer)];
				}
			}
			// The last profile is deleted
			else
			{
				// With one or no profiles left, there is nothing to switch to, so the current
				// selection is cleared.
				GameManager.Instance.LastPlayer = string.Empty;
			}
			SaveManager.Instance.deleteOnDevice(sav);
			// The three profile lists run in parallel: remove the same index from each.
			int index = GameManager.Instance.Player.IndexOf(sav);
			GameManager.Instance.Player.RemoveAt(index);
			GameManager.Instance.PlayerAccountType.RemoveAt(index);
			GameManager.Instance.PlayerPassword.RemoveAt(index);
			// Persist the shortened list and the new LastPlayer.
			SaveManager.Instance.Save();
		}
		// Reopen this menu whether the answer was yes or no, so the list is rebuilt.
		MenuManager.Instance.GoToMenu("ProfilesMenu");
	}

	/// <summary>
	/// Search other players for change the current player and username
	/// </summary>
	/// <returns>
	/// The players.
	/// </returns>
	/// <param name='playerName'>
	/// Player name.
	/// </param>
	private int otherPlayers(string playerName)
	{
		// With fewer than two profiles there is no other player to pick, so -1 is returned.
		if(GameManager.Instance.Player.Count>1)
		{
			// Parcourt de la liste des joueurs pour trouver ceux qui ne sont pas supprimés
			for (int i=0; i<GameManager.Instance.Player.Count; i++)
			{
				if (GameManager.Instance.Player[i] != playerName)
				{
					return i;
				}
			}
		}
		return -1;
	}
}
