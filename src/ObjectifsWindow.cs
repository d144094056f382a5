/*
 * Draws a centred pop-up that shows an objective with up to three number and label pairs, or a
 * completion message, plus an optional logo, bonus picture and a button that opens a shop menu.
 * Start caches textures and font-scaled styles once. OnGUI recomputes every size from the current
 * screen on each frame. Each way out (OK, cross, outside click or the buy button) raises
 * YesNoButtonClicked, clears the game's pause and message flags and destroys the whole GameObject.
 */
using UnityEngine;
using States;

public class ObjectifsWindow : BaseMenuIngame
{
	// Profondeur d'affichage de la fenêtre.
	public int Depth = 100;
	
	// Utilisé lorsqu'on a besoin d'une confirmation de la part du Joueur (True)
	public bool YesNoButtons = false;
	
	// Textes de la fenêtre.
	public string TextToDisplay1 = string.Empty;
	/// <summary>
	/// TextToDisplay2 to 7 are read as number/label pairs (2-3, 4-5, 6-7). An empty TextToDisplay4
	/// or TextToDisplay6 decides how many pairs OnGUI lays out.
	/// </summary>
	public string TextToDisplay2 = string.Empty;
	public string TextToDisplay3 = string.Empty;
	public string TextToDisplay4 = string.Empty;
	public string TextToDisplay5 = string.Empty;
	public string TextToDisplay6 = string.Empty;
	public string TextToDisplay7 = string.Empty;
	
	// Affichage d'une image en fond 
	public bool logoBonus = false;
	/// <summary>
	/// When set, this picture is drawn right of centre at 30% of the window height and keeps its
	/// own aspect ratio.
	/// </summary>
	public Texture textureDisplay = null;
	
	// Si le joueur a fini un objectif ou pas.
	public bool complete = false;
	/// <summary>
	/// Adds a button that opens menu menuToOpen at index through the player's bottom bar.
	/// </summary>
	public bool openMenu = false;
	
	// Menu à ouvrir pour acheter un bonus.
	public int menuToOpen = 0;
	
	// Index à ouvrir dans le menu magasin.
	public int index = 0;
	
	/// <summary>
	/// These are recomputed at the start of each OnGUI from Screen.height, so the window follows
	/// resolution changes. The logo values are also overwritten partway through the frame when
	/// textureDisplay is set.
	/// </summary>
	float _width;
	float _height;
	float _widthLogo;
	float _heightLogo;
	
	Texture _backgroundTexture;
	Texture _TextFieldBackground;
	Texture _logoTexture;
	
	GUISkin _skin;
	GUIStyle _labelStyle;
	GUIStyle _objectiveRedNumber;
	GUIStyle _HayButton;
	GUIStyle _BuyItButton;
	GUIStyle _title;
	
	/// <summary>
	/// Délégué pour les réponses positives ou négatives.
	/// </summary>
	public delegate void YesNoButtonClickedHandler(bool answer, string text);
	/// <summary>
	/// Raised with an empty string on every close. The answer is true for OK, an outside click and
	/// the buy button, and false only for the cross of the yes/no pair.
	/// </summary>
	public event YesNoButtonClickedHandler YesNoButtonClicked;
	
	void Start()
	{
		string seasonDry = Datas.Seasons.Dry.ToString();
		
        // Chargement des assets
        CommonAssets assets = GameManager.Instance.CommonAssets;

        this._backgroundTexture = assets.MessageWindowBackground[0];
        this._skin = assets.CommonMenuSkin;
		this._logoTexture = GameManager.Instance.CurrentPlayer.IngameAssets.LogoTexture;
		
		// Font sizes are integer fractions of the screen height. For example, at 1080 pixels the
		// title uses 1080/22 = 49 and labels use 1080/30 = 36.
		_title = LocalizationManager.Instance.AdaptFont(_skin.GetStyle("Titles"), Screen.height * 1 / 22);
		_labelStyle = LocalizationManager.Instance.AdaptFont(_skin.label, Screen.height / 30);
		_objectiveRedNumber = LocalizationManager.Instance.AdaptFont(_skin.GetStyle("objectiveRedNumber"), Screen.height * 1 / 31);
		_HayButton = LocalizationManager.Instance.AdaptFont(GameManager.Instance.CommonAssets.CommonMenuSkin.GetStyle("HayButton" + seasonDry), Screen.height / 30);
		_BuyItButton = LocalizationManager.Instance.AdaptFont(GameManager.Instance.CommonAssets.CommonMenuSkin.GetStyle("BuyItButton"), Screen.height / 35);
		
		if(complete)
		{
			// Long completion texts get a smaller font. At 1080 pixels, 200 characters or more
			// give 1080/42 = 25, and shorter texts give 1080/37 = 29.
			if(TextToDisplay1.Length >= 200)
			{
				_labelStyle = LocalizationManager.Instance.AdaptFont(_skin.label, Screen.height / 42);
			}
			else
			{
				_labelStyle = LocalizationManager.Instance.AdaptFont(_skin.label, Screen.height / 37);
			}
		}
	}
	
	void Update()
	{
		
	}
	
	void OnGUI()
    {
		// Height is half the screen in integer maths (768 gives 384), and width is 985/522 of that
		// height, about 724.6 for 384.
		_height = Screen.height * 50/100;
		_width = _height * 985/522;
		
		_heightLogo = _height * 40/100;
		_widthLogo = _heightLogo;
		
        GUI.depth = Depth;
		
		Rect Fenetre = new Rect((Screen.width - _width) / 2, ((Screen.height - _height) / 2), _width, _height);
		GUI.DrawTexture(Fenetre, this._backgroundTexture);
		
		// Fermeture de la fenêtre sur un clic ailleurs que sur la fenêtre.
		if(!YesNoButtons && !complete && Event.current.type == EventType.MouseDown && Fenetre.Contains(Event.current.mousePosition) == false)
		{
			CloseObjectifWindow(true);
		}
		
		// Logo
		if(logoBonus)
		{
			// Positioned so the logo overhangs the window's top-left corner by a tenth of its
			// width and a twentieth of its height.
			Rect Logo = new Rect((Screen.width - _width - (_widthLogo / 5))/ 2, ((Screen.height - _height - (_heightLogo / 10))/ 2), _widthLogo, _heightLogo);
			GUI.DrawTexture(Logo, _logoTexture);
		}
		
		// Texture du bonus
		if(textureDisplay != null)
		{
			// Overwrites the 40% logo height with 30%. The buy button further down scales from
			// whichever value is left.
			_heightLogo = _height * 30/100;
			_widthLogo = _heightLogo * textureDisplay.width / textureDisplay.height;
			Rect texture = new Rect(Screen.width / 2 + (_width / 4.4f), (Screen.height - _heightLogo) / 2, _widthLogo, _heightLogo);
			GUI.DrawTexture(texture, textureDisplay); 
		}

		// Affichage des textes.
		float sizeButton = Screen.height * 11/100;
		if(!complete)
		{
			GUI.Label(new Rect((Screen.width - (_width* 0.75f)) / 2, (Screen.height - (_height* 1.0f)) / 2, _width* 0.75f, _height* 0.7f), LocalizationManager.Instance.GetString(LocalizationID.LANG_POPUP_OBJECTIVE_NEW), _title);
			// Alignment is changed on the shared skin styles for the number/label pairs and set
			// back to MiddleCenter at the end of this block.
			GameManager.Instance.CommonAssets.CommonMenuSkin.GetStyle("objectiveRedNumber").alignment = TextAnchor.MiddleRight;
			_skin.label.alignment = TextAnchor.MiddleLeft;
			GUI.Label(new Rect((Screen.width - (_width* 0.75f)) / 2, (Screen.height - (_height* 0.65f)) / 2, _width* 0.6f, _height* 0.7f), TextToDisplay1, _labelStyle);
			float heightElement = (Screen.height + _height* 0.2f)/ 2;
			
			float widthText = _width* 0.15f;
			float heightText = _height* 0.25f;
			float widthTextForIcon = _width* 0.02f;
			
			// Le cas où il n'y a qu'une seul montant.
			if(TextToDisplay4 == string.Empty)
			{
				GUI.Label(new Rect( (Screen.width - (widthText * 2) - widthTextForIcon)/ 2, heightElement - (_height* 0.012f), widthText, heightText), TextToDisplay2, _objectiveRedNumber);
				GUI.Label(new Rect( (Screen.width - widthTextForIcon)/ 2, heightElement, widthText, heightText), TextToDisplay3, _labelStyle);
			}
			// Le cas où il y a 2 montants.
			else if(TextToDisplay6 == string.Empty)
			{
				GUI.Label(new Rect( (Screen.width - (sizeButton) - (widthText*2) - widthTextForIcon)/ 2, heightElement- (_height* 0.012f), widthText, heightText), TextToDisplay2, _objectiveRedNumber);
				GUI.Label(new Rect( (Screen.width - (sizeButton) - widthTextForIcon)/ 2, heightElement, widthText, heightText), TextToDisplay3, _labelStyle);
				
				GUI.Label(new Rect( (Screen.width + (sizeButton) - (widthText*2)- widthTextForIcon)/ 2, heightElement- (_height* 0.012f), widthText, heightText), TextToDisplay4, _objectiveRedNumber);
				GUI.Label(new Rect( (Screen.width + (sizeButton) - widthTextForIcon)/ 2, heightElement, widthText, heightText), TextToDisplay5, _labelStyle);
			}
			else
			{
				GUI.Label(new Rect( (Screen.width - (sizeButton*2) - (widthText*2) - widthTextForIcon)/ 2, heightElement- (_height* 0.012f), widthText, heightText), TextToDisplay2, _objectiveRedNumber);
				GUI.Label(new Rect( (Screen.width - (sizeButton*2) - widthTextForIcon)/ 2, heightElement, widthText, heightText), TextToDisplay3, _labelStyle);
				
				GUI.Label(new Rect( (Screen.width - (widthText*2)- widthTextForIcon)/ 2, heightElement- (_height* 0.012f), widthText, heightText), TextToDisplay4, _objectiveRedNumber);
				GUI.Label(new Rect( (Screen.width- widthTextForIcon)/ 2, heightElement, widthText, heightText), TextToDisplay5, _labelStyle);
				
				GUI.Label(new Rect( (Screen.width + (sizeButton*2) - (widthText*2) - widthTextForIcon)/ 2, heightElement- (_height* 0.012f), widthText, heightText), TextToDisplay6, _objectiveRedNumber);
				GUI.Label(new Rect( (Screen.width + (sizeButton*2) - widthTextForIcon)/ 2, heightElement, widthText, heightText), TextToDisplay7, _labelStyle);
			}
			GameManager.Instance.CommonAssets.CommonMenuSkin.GetStyle("objectiveRedNumber").alignment = TextAnchor.MiddleCenter;
			_skin.label.alignment = TextAnchor.MiddleCenter;
		}
		else
		{
			// A $ marks a line break in completion texts. Replacing it on every frame does no harm
			// because no $ remains after the first pass.
			TextToDisplay1 = TextToDisplay1.Replace("$", "\n");
			
			GUI.Label(new Rect((Screen.width - _width * 0.75f) / 2, (Screen.height- _height * 0.7f) / 2, _width * 0.6f, _height * 0.7f), TextToDisplay1, _labelStyle);
		}
		// Buttons sit at 85% of the window height below its top. Each is a sizeButton square, 11%
		// of the screen height in integer maths.
		float heightButton = Fenetre.y + _height* 0.85f;
		
        if (YesNoButtons)
        {
			
			// OK sits right of centre and the cross left of it, each starting three quarters of a
			// button from the centre line, so the pair is symmetric.
			if (GUI.Button(new Rect(Screen.width * 1 / 2 + sizeButton * 3/4f, heightButton, sizeButton, sizeButton), LocalizationManager.Instance.GetString(LocalizationID.LANG_POPUP_CONFIRM_OK), _HayButton))
			{
				MenuManager.Instance.ClicButton();
				CloseObjectifWindow(true);
            }
			if (GUI.Button(new Rect(Screen.width * 1 / 2 - sizeButton *7/4f, heightButton, sizeButton, sizeButton), string.Empty, _HayButton))
            {
				MenuManager.Instance.ClicButton();
				CloseObjectifWindow(false);
            }
			// The No button has no text, so the cross icon drawn over it is its only visible mark.
			GUI.DrawTexture(new Rect(Screen.width * 1/2 - sizeButton *7/4f, heightButton, sizeButton, sizeButton ), CommonAssets.Instance.CrossIcon);
        }
        else
        {
			if (GUI.Button(new Rect(Screen.width * 1 / 2 - sizeButton / 2, heightButton, sizeButton, sizeButton), LocalizationManager.Instance.GetString(LocalizationID.LANG_POPUP_CONFIRM_OK), _HayButton))
			{
				MenuManager.Instance.ClicButton();
				CloseObjectifWindow(true);
			}
			// The cross icon is drawn over the single OK button's area.
			GUI.DrawTexture(new Rect(Screen.width * 1/2 - sizeButton / 2, heightButton, sizeButton, sizeButton ), GameManager.Instance.CommonAssets.CrossIcon);
        }
		
		//Bouton pour ouvrir le menu pertinent
		if(openMenu)
		{
			// _heightLogo is reset at the top of each OnGUI, so this 0.8 factor does not compound.
			// The button is 134/69 times as wide as it is tall.
			_heightLogo = _heightLogo *0.8f;
			if (GUI.Button(new Rect(Screen.width * 1 / 2 + (_width / 5), (Screen.height + (_height /6) )/ 2, _heightLogo *134/69, _heightLogo), LocalizationManager.Instance.GetString(LocalizationID.LANG_POPUP_BUY_IT), _BuyItButton))
			{
				MenuManager.Instance.ClicButton();
				GameManager.Instance.IsPaused = false;
				MenuManager.Instance.MessageDisplayed = false;
				// Performs the same steps as CloseObjectifWindow(true), then asks the bottom bar
				// to open the shop menu before the object is destroyed.
				YesNoButtonClicked(true, string.Empty);
				GameManager.Instance.CurrentPlayer.BottomBar.OpenMenu(menuToOpen,index, true);
				Destroy(gameObject);
			}
		}
	}
	
	/// <summary>
	/// Raises the event first, then clears the pause and message flags and destroys the window's
	/// whole GameObject, not just this component.
	/// </summary>
	void CloseObjectifWindow(bool result)
	{
		YesNoButtonClicked(result, string.Empty);
		GameManager.Instance.IsPaused = false;
		MenuManager.Instance.MessageDisplayed = false;
		Destroy(gameObject);
	}
}
