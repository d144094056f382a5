/*
 * Draws a centred popup with Unity's immediate-mode GUI for logging in, signing up or showing the
 * connection state through NuggetaManager. Start caches the skin, the background texture and the
 * manager, and both CommonAssets and NuggetaManager must be in the scene by then. Each OnGUI call
 * then rebuilds the whole layout from the current screen size. It picks one of three views from
 * the manager's ErrorToDisplay and IsConnected values, plus the local _createAccount flag. Every
 * close path clears MenuManager.Instance.MessageDisplayed before destroying this component.
 */
using UnityEngine;

public class NuggetaSignupWindow : MonoBehaviour 
{
	/// <summary>
	/// Recomputed at the start of every OnGUI call, so the popup follows screen resizes.
	/// </summary>
	private float 		_width;
	private float		_height;
	/// <summary>
	/// Kept between OnGUI calls because immediate-mode fields only return the edited text; the
	/// fields below cap each value at 15 characters.
	/// </summary>
	private string 		login   		= string.Empty;
	private string 		password		= string.Empty;
	/// <summary>
	/// Switches the form from login to signup; only the signup button sets it, and only destroying
	/// the component clears it.
	/// </summary>
	private bool 		_createAccount;
	private Texture		_backgroundTexture;
	private Texture		_TextFieldBackground;
	private GUISkin 	_skin;
	/// <summary>
	/// Copied into GUI.depth on each OnGUI call to order this popup against other OnGUI drawers.
	/// </summary>
	public int 			Depth 			= 50;
	private NuggetaManager	_nuggetaManager;

	void Start () 
	{
		// If either lookup finds nothing, the cast yields null and the first use of that reference
		// throws.
		CommonAssets commonAssets 	= FindObjectOfType(typeof(CommonAssets)) as CommonAssets;
		
		// Only the first entry of the background array is used.
		_backgroundTexture			= commonAssets.MessageWindowBackground[0];
		_skin						= commonAssets.CommonMenuSkin;

		_nuggetaManager				= FindObjectOfType(typeof(NuggetaManager)) as NuggetaManager;
	}

	void Update () 
	{
	}
	
	void OnGUI()
	{
		// The product is integer arithmetic: a 1080-pixel screen gives 70200/100 = 702. The width
		// then keeps a 985:522 ratio, about 1324.7.
		_height					= Screen.height * 65/100;
		_width					= _height * 985f/522f;
		
		// The season text is appended to style names such as "HayButton" + season, so it must
		// match styles in the skin. "Dry" is used when there is no current player.
		string season			= "Dry";
		
		if(GameManager.Instance.CurrentPlayer != null)
		{
			season				= GameManager.Instance.CurrentPlayer.CurrentSeason.ToString();
		}
		
		GUI.depth				= Depth;
		
		Rect pos				= new Rect( (Screen.width - _width)/2, (Screen.height - _height)/2, _width, _height ); 
		
		GUI.DrawTexture(pos, _backgroundTexture);
		
		// This is 11% of the popup width, about 145.7 for a 1324.7 width. The cast applies before
		// the division, so the font sizes become 145/3 = 48 and 145/4 = 36.
		float buttonSize		= _width * 11f/100f;
		
		// These writes change the shared GUISkin's styles each frame, so anything else drawing
		// with the same skin gets these sizes too.
		_skin.GetStyle("HayButton" + season).fontSize 		= (int)buttonSize/3;
		_skin.GetStyle("HayLongButton" + season).fontSize 	= (int)buttonSize/4;
		_skin.GetStyle("HayLongButtonInactive" + season).fontSize 	= (int)buttonSize/4;
		_skin.label.fontSize					= Screen.height/20;
		_skin.textField.fontSize				= Screen.height/20;
		
		// A pending error hides every other view until OK clears it; the next OnGUI call then
		// shows the form again.
		if(_nuggetaManager.ErrorToDisplay != string.Empty)
		{
			GUI.Label			(   new Rect( (Screen.width - (_width*0.75f) ) /2,
		                               (Screen.height - (_height*0.28f) ) /2 - _height*0.35f,
		                               _width*0.75f,
		                               _height*0.8f),
		    					_nuggetaManager.ErrorToDisplay, _skin.label );
			
			if ( GUI.Button( new Rect(	Screen.width*1/2 - _width*10f/100f, pos.y + _height*0.8f,
			                          	buttonSize*1.5f, buttonSize*1.5f),
			                LocalizationManager.Instance.GetString(LocalizationID.LANG_POPUP_CONFIRM_OK), _skin.GetStyle("HayButton" + season) ) )
			{
				_nuggetaManager.ErrorToDisplay = string.Empty;
			}
		}
		else if(!_nuggetaManager.IsConnected)
		{	
			// Only the title changes between the modes; the name and password rows below are
			// shared.
			if(!_createAccount)
			{
				GUI.Label			(   new Rect( (Screen.width - (_width*0.75f) ) /2,
			                               (Screen.height - (_height*0.28f) ) /2 - _height*0.47f,
			                               _width*0.75f,
			                               _height*0.75f),
			    					LocalizationManager.Instance.GetString(LocalizationID.LANG_LOGIN), _skin.label );
			}
			else
			{
				GUI.Label			(   new Rect( (Screen.width - (_width*0.75f) ) /2,
			                               (Screen.height - (_height*0.28f) ) /2 - _height*0.47f,
			                               _width*0.75f,
			                               _height*0.75f),
			    					LocalizationManager.Instance.GetString(LocalizationID.LANG_SIGNUP), _skin.label );
			}
			
			GUI.Label			(   new Rect( (Screen.width - (_width) ) /2,
		                               				(Screen.height - (_height*0.35f) ) /2,
		                               				_width*0.5f,
		                               				_height*0.15f),
		    				LocalizationManager.Instance.GetString(LocalizationID.LANG_LOGINNAME), _skin.label );
			
			// Each box texture is drawn before its field at the same rect, so the field text
			// appears on top of it.
			GUI.DrawTexture(	new Rect( (Screen.width - _width*0.2f ) /2,
		                          			(Screen.height - (_height*0.35f) ) /2,
		                          			_width*0.5f,
		                          			_height*0.15f),
			            			MenuManager.Instance.MenuAssets.TextBox );            
		    
			GUI.Label			(   new Rect( (Screen.width - (_width) ) /2,
			     							  (Screen.height/2),
			     							  _width*0.5f,
		                          			  _height*0.15f),
			   					LocalizationManager.Instance.GetString(LocalizationID.LANG_PASSWORD), _skin.label );
			
			GUI.DrawTexture(	new Rect( (Screen.width - _width*0.2f ) /2,
			          					  (Screen.height/2),
			          					  _width*0.5f,
			          					  _height*0.15f),
			            			MenuManager.Instance.MenuAssets.TextBox );
			
			// The fields are not drawn for Return key events, which leaves that event to the
			// Return checks further down instead of the text controls.
			if(Event.current.keyCode != KeyCode.Return)
			{
				login 							= GUI.TextField(	new Rect( (Screen.width - _width*0.2f) /2,
				                          				  						(Screen.height - (_height*0.35f) ) /2,
				                          				  						_width*0.5f,
				                          				  						_height*0.15f),
				                          				  	login, 15, _skin.textField );
				
				password						= GUI.PasswordField(	new Rect( (Screen.width - _width*0.2f) /2,
				                            				  					(Screen.height/2),
				                            				  					_width*0.5f,
				                            				  					_height*0.15f),
				                            				password, '*', 15, _skin.textField  );
			}
			
			if(_createAccount)
			{
				// Submitting needs both values non-empty. Otherwise an inactive-styled label takes
				// the button's place in the same rect.
				if(login != string.Empty && password != string.Empty)
				{
					// Pressing Return or clicking the button both submit, and each matching event
					// calls the manager again.
					if ( (Event.current.type == EventType.KeyDown && Event.current.keyCode == KeyCode.Return) 
						|| GUI.Button( new Rect(	Screen.width*1/2 - _width*30f/100f, pos.y + _height*0.8f,
			                          				buttonSize*2.5f, buttonSize),
			            					LocalizationManager.Instance.GetString(LocalizationID.LANG_SIGNUP), _skin.GetStyle("HayLongButton" + season) ) )
					{
						// Nothing here sets _createAccount back to false, so signup mode lasts
						// until this component is destroyed.
						_nuggetaManager.SignUp(login, password);
					}
				}
				else
				{
					GUI.Label(  new Rect(		Screen.width*1/2 - _width*30f/100f, pos.y + _height*0.8f,
			                            		buttonSize*2.5f, buttonSize),
			            		LocalizationManager.Instance.GetString(LocalizationID.LANG_SIGNUP), _skin.GetStyle("HayLongButtonInactive" + season) );
				}
				
				// A zero offset puts this button's left edge at the screen centre, beside the
				// signup button that starts 30% of the width to the left.
				if ( GUI.Button( new Rect(	Screen.width*1/2 - _width*00f/100f, pos.y + _height*0.8f,
			                          	buttonSize*2.5f, buttonSize),
			    	            LocalizationManager.Instance.GetString(LocalizationID.LANG_GAME_CANCEL), _skin.GetStyle("HayLongButton" + season) ) )
				{
					MenuManager.Instance.MessageDisplayed = false;
					// Only this component is removed; its GameObject remains.
					Destroy(this);
				}
			}
			else
			{
			
				// Login mode lays out four buttons, each 27.5% of the width wide, with left edges
				// at -60%, -30%, +2% and +32% of the width from the screen centre.
				if(login != string.Empty && password != string.Empty)
				{
					if ( (Event.current.type == EventType.KeyDown && Event.current.keyCode == KeyCode.Return) 
						|| GUI.Button( new Rect(	Screen.width*1/2 - _width*60f/100f, pos.y + _height*0.8f,
			                          				buttonSize*2.5f, buttonSize),
			            					LocalizationManager.Instance.GetString(LocalizationID.LANG_LOGIN), _skin.GetStyle("HayLongButton" + season) ) )
					{
						_nuggetaManager.LogIn(login, password);
					}
				}
				else
				{
					GUI.Label(  new Rect(		Screen.width*1/2 - _width*60f/100f, pos.y + _height*0.8f,
			                          			buttonSize*2.5f, buttonSize),
			            	LocalizationManager.Instance.GetString(LocalizationID.LANG_LOGIN), _skin.GetStyle("HayLongButtonInactive" + season) );
				}
				
				if ( GUI.Button( new Rect(	Screen.width*1/2 - _width*30f/100f, pos.y + _height*0.8f,
			                          	buttonSize*2.5f, buttonSize),
			    	            LocalizationManager.Instance.GetString(LocalizationID.LANG_GAME_CANCEL), _skin.GetStyle("HayLongButton" + season) ) )
				{
					MenuManager.Instance.MessageDisplayed = false;
					Destroy(this);
				}
				
				if ( GUI.Button( new Rect(	Screen.width*1/2 + _width*2f/100f, pos.y + _height*0.8f,
			                          	buttonSize*2.5f, buttonSize),
			                LocalizationManager.Instance.GetString(LocalizationID.LANG_SIGNUP), _skin.GetStyle("HayLongButton" + season) ) )
				{
					// The entered name and password stay in the fields when the form switches to
					// signup.
					_createAccount = true;
				}
				
				if ( GUI.Button( new Rect(	Screen.width*1/2 + _width*32f/100f, pos.y + _height*0.8f,
			                          	buttonSize*2.5f, buttonSize),
			                LocalizationManager.Instance.GetString(LocalizationID.LANG_LOGFACEBOOK), _skin.GetStyle("HayLongButton" + season) ) )
				{
					// Unlike the login and signup buttons, this one does not need a name or
					// password.
					_nuggetaManager.LogInFacebook();
				}
			}
		}
		else
		{
			// The player name and the logout button show only while ConnectedPlayer is non-null.
			// Logout is also hidden once signup mode has been entered.
			if(_nuggetaManager.ConnectedPlayer != null)
			{
				string playerName		= _nuggetaManager.ProfileName;
				
				GUI.Label			(   new Rect( (Screen.width - (_width*0.75f) ) /2,
			                               (Screen.height - (_height*0.28f) ) /2 - _height*0.47f,
			                               _width*0.75f,
			                               _height*0.75f),
			    					LocalizationManager.Instance.GetString(LocalizationID.LANG_CONNECTEDAS), _skin.label );
				
				GUI.Label			(   new Rect( (Screen.width - (_width*0.75f) ) /2,
			                               (Screen.height - (_height*0.28f) ) /2 - _height*0.25f,
			                               _width*0.75f,
			                               _height*0.75f),
			    					playerName, _skin.label );
				
				if(!_createAccount)
				{
					if ( GUI.Button( new Rect(	Screen.width*1/2 + _width*2f/100f, pos.y + _height*0.8f,
			                          	buttonSize*2.5f, buttonSize),
			                LocalizationManager.Instance.GetString(LocalizationID.LANG_LOGOUT), _skin.GetStyle("HayLongButton" + season) ) )
					{
						_nuggetaManager.LogOut();
					}
				}
			}
			
			// This OK button closes the popup in the connected view, whether or not a player
			// object is present.
			if ( GUI.Button( new Rect(	Screen.width*1/2 - _width*30f/100f, pos.y + _height*0.8f,
			                          	buttonSize*2.5f, buttonSize),
			                LocalizationManager.Instance.GetString(LocalizationID.LANG_POPUP_CONFIRM_OK), _skin.GetStyle("HayLongButton" + season) ) )
			{
				MenuManager.Instance.MessageDisplayed = false;
				Destroy(this);
			}
		}
	}
}
