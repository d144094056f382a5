/*
 * Shows a centred modal popup with a message and one of several button layouts, and reports the
 * user's choice through the YesNoButtonClicked event. Start picks the background, skin and
 * font-scaled styles once. OnGUI recomputes the layout from the current screen size on every call.
 * The flags TextToEnter, YesNoButtons and facebookButton are checked in that order, so text entry
 * takes priority and the other two then only choose the buttons under the text field. Closing
 * through any button or Return clears MenuManager's MessageDisplayed flag and destroys the popup's
 * GameObject.
 */
using UnityEngine;

public class MessageWindow : MonoBehaviour
{
    public bool YesNoButtons;
    public bool facebookButton;
    /// <summary>
    /// When set, the popup adds a text field of at most 15 characters, and every answer raised from
    /// that layout carries TextEnter.
    /// </summary>
    public bool TextToEnter;

    /// <summary>
    /// Receives true for OK or Return and false for the cross button, plus the typed text, which is
    /// string.Empty outside text-entry mode.
    /// </summary>
    public delegate void YesNoButtonClickedHandler(bool answer,string text);

    public event YesNoButtonClickedHandler YesNoButtonClicked;

    /// <summary>
    /// Passed to GUI.depth; lower values draw on top, so 100 puts the popup behind GUI drawn with a
    /// smaller depth.
    /// </summary>
    public int Depth = 100;
    public string TextToDisplay = string.Empty;
    /// <summary>
    /// Used only in the plain OK-only layout: false lets the OK button close the popup without
    /// raising YesNoButtonClicked.
    /// </summary>
    public bool returnWhenClick = true;
    public string TextEnter = string.Empty;

    private float _width;
    private float _height;
    private Texture _backgroundTexture;
	private Texture _TextFieldBackground;
    private GUISkin _skin;
    private GUIStyle _labelStyle;
	private GUIStyle _textStyle;
    private GUIStyle _labelStyleWithoutText;
    private GUIStyle _HayButton;
	/// <summary>
	/// Cleared only when Return submits the text, so OnGUI calls that still arrive before Destroy
	/// takes effect at the end of the frame draw nothing and cannot raise the event a second time.
	/// </summary>
	private bool pass = true;
	
    // Use this for initialization
    private void Start()
    {

        CommonAssets assets = GameManager.Instance.CommonAssets;
        _backgroundTexture = assets.MessageWindowBackground[0];
        _skin = assets.CommonMenuSkin;
        string _buttonColor = "Dry"; 

        // Font sizes are fixed here from the screen height at start (1080 px gives 36 for the
        // label and 38 for the message-only label), so unlike the layout they do not follow later
        // resolution changes.
        _labelStyle = LocalizationManager.Instance.AdaptFont(_skin.label, Screen.height / 30);
        _textStyle = LocalizationManager.Instance.AdaptFont(_skin.label, Screen.height / 30);
        _labelStyleWithoutText = LocalizationManager.Instance.AdaptFont(_skin.label, Screen.height / 28);
        _HayButton = LocalizationManager.Instance.AdaptFont(GameManager.Instance.CommonAssets.CommonMenuSkin.GetStyle("HayButton" + _buttonColor), Screen.height * 1/28);
		
    }

    // Update is called once per frame
    private void Update()
    {

    }

    private void OnGUI()
    {
        // Height is half the screen and width keeps the background's 985:522 proportion; a 1080 px
        // screen gives 540 by about 1019.
        _height = Screen.height * 50 / 100;
        if(TextToEnter)
        _height = Screen.height * 50 / 100;
        _width = _height * 985 / 522;

        if (pass)
        {
            GUI.depth = Depth;
            
			//set size window
			Rect window = new Rect((Screen.width - _width) / 2, (Screen.height - _height) / 2, _width, _height);
			
            GUI.DrawTexture(window, _backgroundTexture);
            
			
			// Buttons are squares 12% of the screen height (129 px at 1080) whose top sits at 85%
			// of the window height (270 + 459 = 729 at 1080).
			float size = Screen.height * 12/100;
			float posy = window.y + _height *0.85f;        

			if(TextToEnter){
				
				// Return submits the typed text as a positive answer, without the click sound the
				// buttons play.
				if (Event.current.type == EventType.KeyDown && Event.current.keyCode == KeyCode.Return ){
					pass = false;
                    YesNoButtonClicked(true,TextEnter);
                    MenuManager.Instance.MessageDisplayed = false;
                    Destroy(gameObject);	
				}
 				GUI.Label(new Rect((Screen.width - _width * 0.75f) / 2,(Screen.height - _height * 0.25f) / 2 -_height *0.47f, _width * 0.75f, _height * 0.75f), TextToDisplay, _labelStyle);
                GUI.DrawTexture(new Rect((Screen.width - _width * 0.6f) / 2, (Screen.height - _height * 0.25f) / 2, _width * 0.6f, _height * 0.25f), MenuManager.Instance.MenuAssets.TextBox);
			    GUI.SetNextControlName("Text");
                // The field is not drawn for events carrying the Return key, so that key press is
                // not passed to it.
                if (Event.current.keyCode != KeyCode.Return)
                    TextEnter = GUI.TextField(new Rect((Screen.width - _width * 0.6f) / 2, (Screen.height - _height * 0.25f) / 2, _width * 0.6f, _height * 0.25f), TextEnter,15, _textStyle);
                // Focus is forced back to the field named just above on every call, so typing
                // always goes into it.
                GUI.FocusControl("Text");
				if (YesNoButtons)
                {
						// OK sits 3/4 of a button right of centre and the cross button 7/4 left,
						// leaving a gap of 1.5 button widths centred on the screen.
						if (GUI.Button(new Rect(Screen.width * 1 / 2 + size * 3 / 4, posy, size, size), LocalizationManager.Instance.GetString(LocalizationID.LANG_POPUP_CONFIRM_OK), _HayButton))
                        {
   	 	                    MenuManager.Instance.ClicButton();
                            YesNoButtonClicked(true,TextEnter);
                            MenuManager.Instance.MessageDisplayed = false;
                            Destroy(gameObject);	
                        }
                        if (GUI.Button(new Rect(Screen.width * 1 / 2 - size * 7 / 4, posy, size, size), string.Empty, _HayButton))
                        {
   	 	                    MenuManager.Instance.ClicButton();
                            YesNoButtonClicked(false,TextEnter);
                            MenuManager.Instance.MessageDisplayed = false;
                            Destroy(gameObject);
                        }
						// The cross icon is drawn after the empty-labelled button so it appears on
						// top of it.
						GUI.DrawTexture(new Rect(Screen.width * 1 / 2 - size * 7 / 4, posy, size, size), CommonAssets.Instance.CrossIcon);
				}
                else if (facebookButton)
                {
                    // Looked up on every OnGUI call; when it is missing or not ready, only a
                    // centred OK button is offered.
                    NuggetaManager nuggeta = FindObjectOfType(typeof(NuggetaManager)) as NuggetaManager;
                    if (nuggeta && nuggeta.IsReady)
                    {
                        if (GUI.Button(new Rect(Screen.width * 1 / 2 - _width * 15 / 100 - size, posy, size, size), LocalizationManager.Instance.GetString(LocalizationID.LANG_POPUP_CONFIRM_OK), _HayButton))
                        {
                            MenuManager.Instance.ClicButton();
                            YesNoButtonClicked(true,TextEnter);
                            MenuManager.Instance.MessageDisplayed = false;
                            Destroy(gameObject);
                        }
                        // This button starts the login through nuggeta and goes to the main menu
                        // without raising YesNoButtonClicked.
                        if (GUI.Button(new Rect(Screen.width * 1 / 2 + _width * 15 / 100, posy, size, size), string.Empty, _HayButton))
                        {
                            MenuManager.Instance.ClicButton();
                            nuggeta.LogInFacebook();
                            MenuManager.Instance.MessageDisplayed = false;
							MenuManager.Instance.GoToMenu("MainMenu");
                            Destroy(gameObject);
                        }
						GUI.DrawTexture(new Rect(Screen.width * 1 / 2 + size * 1/4 + _width * 15 / 100, window.y + size * 1/4 + _height *0.7f,size * 1/2,size * 1/2), MenuManager.Instance.MenuAssets.FacebookIcon);
                    }
                    else
                    {
                        if (GUI.Button(new Rect((Screen.width - size) / 2, posy, size, size), LocalizationManager.Instance.GetString(LocalizationID.LANG_POPUP_CONFIRM_OK), _HayButton))
                        {
   	 	                    MenuManager.Instance.ClicButton();
                            YesNoButtonClicked(true,TextEnter);
                            MenuManager.Instance.MessageDisplayed = false;
                            Destroy(gameObject);	
                        }  
                    }
                }
                else
                {
                    if (GUI.Button(new Rect((Screen.width - size) / 2, posy, size, size), LocalizationManager.Instance.GetString(LocalizationID.LANG_POPUP_CONFIRM_OK), _HayButton))
                    {
				       MenuManager.Instance.ClicButton();
                       YesNoButtonClicked(true,TextEnter);
                       MenuManager.Instance.MessageDisplayed = false;
                       Destroy(gameObject);	
                    }
					GUI.DrawTexture(new Rect((Screen.width - size) / 2, posy, size, size), GameManager.Instance.CommonAssets.CrossIcon);
                }
                
				
				
			}else if (YesNoButtons)
            {
				GUI.Label(new Rect((Screen.width - _width * 0.75f) / 2, (Screen.height - _height * 0.75f) / 2, _width * 0.75f, _height * 0.75f), TextToDisplay, _labelStyleWithoutText);
				if (GUI.Button(new Rect(Screen.width * 1 / 2 + size * 3 / 4, posy, size, size), LocalizationManager.Instance.GetString(LocalizationID.LANG_POPUP_CONFIRM_OK), _HayButton))
                {
   	 	            MenuManager.Instance.ClicButton();
                    YesNoButtonClicked(true,string.Empty);
                    MenuManager.Instance.MessageDisplayed = false;
                    Destroy(gameObject);	
                }
                if (GUI.Button(new Rect(Screen.width * 1 / 2 - size * 7 / 4, posy, size, size), string.Empty, _HayButton))
                {
   	 	            MenuManager.Instance.ClicButton();
                    YesNoButtonClicked(false,string.Empty);
                    MenuManager.Instance.MessageDisplayed = false;
                    Destroy(gameObject);
                }
				GUI.DrawTexture(new Rect(Screen.width * 1 / 2 - size * 7 / 4, posy, size, size), CommonAssets.Instance.CrossIcon);
            }else{
				GUI.Label(new Rect((Screen.width - _width * 0.75f) / 2, (Screen.height - _height * 0.8f) / 2, _width * 0.75f, _height * 0.75f), TextToDisplay, _labelStyleWithoutText);				
                if (GUI.Button(new Rect((Screen.width - size) / 2, posy, size, size), LocalizationManager.Instance.GetString(LocalizationID.LANG_POPUP_CONFIRM_OK), _HayButton))
                {
   	 	                MenuManager.Instance.ClicButton();
						if(returnWhenClick){
							YesNoButtonClicked(true, string.Empty);
						}
                        MenuManager.Instance.MessageDisplayed = false;
                        Destroy(gameObject);	
                }
            }
        }

    }
}
