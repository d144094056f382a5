/*
 * A Unity component that keeps one connection to the Nuggeta service open across scene loads. It
 * sends account and saved-game requests and applies each server reply to its public state.
 * Requests go out through the public methods, and replies come back only when Update pumps the
 * plug each frame; Update passes each reply by type to a private update handler. The handlers
 * chain: a successful sign-up logs in, a login asks for the profile, and the profile reply loads
 * or creates the saved game. A login asked for before the connection is ready, or while another
 * player is loaded, is parked in the pending fields and replayed on ConnectionReady or after a
 * successful logout.
 */
using com.nuggeta;

using com.nuggeta.impl.converter.xson;
using com.nuggeta.impl.network.protocol;
using com.nuggeta.impl.network.protocol.sun;
using com.nuggeta.impl.network.requester;
using com.nuggeta.impl.network.requester.tcp;
using com.nuggeta.impl.network.requester.udp;
using com.nuggeta.ngdl.nobjects;
using com.nuggeta.ngdl.nobjects.request;
using com.nuggeta.ngdl.nobjects.response;
using UnityEngine;
using System.Collections.Generic;

using com.nuggeta.network;
using com.nuggeta.impl.converter.raw;
using com.nuggeta.ngdl.utils;

using com.nuggeta.impl.network.plug;
using com.nuggeta.exceptions;
using com.nuggeta.impl.network;

/// <summary>
/// MonoBehaviour managing all Nuggeta's exchanges.
/// 
/// The first steps are : <br/>
/// * Bootstrap Nuggeta : gets a plug that will be your network connection to Nuggeta. <br/>
/// * Start plug in order to establish connection.<br/>
/// * Pump the plug for Messages incoming from the server in Update().<br/>
/// 
/// Once those are done, you can use all the other functions.
/// 
/// </summary>

public class NuggetaManager : MonoBehaviour
{
	/// <summary>
    /// Information about the connection state.
    /// You will probably display a connection screen while IsReady is false.
    /// 
    /// </summary>
	public bool IsReady;
	
	
	/// <summary> 
	/// Has a player been retrieved ?
	/// 
	/// </summary> 
	public bool IsConnected = false;
	
	/// <summary> 
	/// The connected player's profile.
	/// 
	/// </summary>	
	public PlayerProfile ConnectedPlayer;
	
	/// <summary> 
	/// The saved game of the connected player.
	/// 
	/// </summary>
	public Game Game;

    /// <summary>
    /// Created in Start and set to null on ConnectionFail. Once it is null, Update stops pumping,
    /// so no further replies are handled.
    /// </summary>
    private NuggetaPlug nuggetaPlug;
    /// <summary>
    /// Pending Facebook login, consumed on ConnectionReady or on a successful logout. A pending
    /// name login is checked first and wins if both are set.
    /// </summary>
    private bool connectFacebookAfterLogout = false;

    #region Interface Variables

	/// <summary> 
	/// The Feedback displayed for any error.
	/// 
	/// </summary>
    public string ErrorToDisplay = string.Empty;
	
	/// <summary> 
	/// The name to try to log in with when logged out. 
	/// 
	/// </summary>
    public string ProfileName = string.Empty;

    /// <summary>
    /// Third-party id from a successful Facebook login, and empty otherwise. When it is non-empty,
    /// PublishOnFacebook works and LogInFacebook treats the session as already Facebook.
    /// updateLogout clears it.
    /// </summary>
    private string facebookId = string.Empty;

    /// <summary>
    /// Holds the sign-up password until the SignUpResponse arrives, so updateSignUp can log in with
    /// it; it is emptied right after.
    /// </summary>
    private string password = string.Empty;
    /// <summary>
    /// Pending name login. Empty means nothing is pending. It is filled when a login cannot be sent
    /// yet and replayed by Update or updateLogout.
    /// </summary>
    private string connectAfterLogoutName = string.Empty;
    private string connectAfterLogoutPassword = string.Empty;
    #endregion

    #region Unity MonoBehaviour Internal Methods

    /// <summary> 
    /// Bootstrap Nuggeta.
    /// 
    /// </summary>		
    void Start()
	{		
		// Keeps this object, and with it the plug and the player state, alive through scene
		// changes.
		DontDestroyOnLoad(this);
		nuggetaPlug = new NuggetaPlug("nuggeta://YOUR_APPLICATION_ID");
        // Starting only begins the connection. The outcome arrives later as ConnectionReady or
        // ConnectionFail through pump in Update, and until then IsReady stays false.
        nuggetaPlug.start();
	}	
	
	/// <summary> 
    /// Every Frame :
	/// *Retrieve Messages with function pump() of the plug.
    /// 
    /// </summary>	
    void Update()
	{		
        // Null before Start runs and after ConnectionFail.
        if (nuggetaPlug != null)
        {
            // Every message handed back here is handled within this frame, on the main thread.
            // That is why the handlers can use Unity calls such as FindObjectOfType.
            List<Message> messageList = nuggetaPlug.pump();

            foreach (Message message in messageList)
            {
                if (message is ConnectionReady)
                {
                    UnityEngine.Debug.Log("Connection Ready with Nuggeta");
                    IsReady = true;

                    // Replays a login parked while the connection was not ready. Now that IsReady
                    // is true, LogIn sends it unless a player is already loaded. A name login wins
                    // over a parked Facebook login.
                    if (connectAfterLogoutName != string.Empty)
                    {
                        LogIn(connectAfterLogoutName, connectAfterLogoutPassword);
                        // Cleared after the call, so the parked login is replayed at most once
                        // here.
                        connectAfterLogoutPassword = string.Empty;
                        connectAfterLogoutName = string.Empty;
                    }
                    else if (connectFacebookAfterLogout)
                    {
                        LogInFacebook();
                        connectFacebookAfterLogout = false;
                    }
                }
                else if (message is ConnectionFail)
                {
                    UnityEngine.Debug.Log("Connection Failed with Nuggeta");
                    // The plug is dropped and nothing here creates a new one, so IsReady stays
                    // false.
                    IsReady = false;
                    nuggetaPlug = null;
                }
                else if (message is SignUpResponse)
                {
                    SignUpResponse signupResp = message as SignUpResponse;
                    updateSignUp(signupResp);
                }
                else if (message is LoginResponse)
                {
                    LoginResponse loginResp = message as LoginResponse;
                    updateLogin(loginResp);
                }
                else if (message is ThirdPartyLoginResponse)
                {
                    ThirdPartyLoginResponse loginResp = message as ThirdPartyLoginResponse;
                    updateFacebookLogin(loginResp);
                }
                else if (message is LogoutResponse)
                {
                    LogoutResponse logoutResp = message as LogoutResponse;
                    updateLogout(logoutResp);
                }
                else if (message is GetPlayerProfileResponse)
                {
                    GetPlayerProfileResponse getPlayerResp = message as GetPlayerProfileResponse;
                    updatePlayerProfile(getPlayerResp);
                }
                else if (message is SavePlayerProfileResponse)
                {
                    SavePlayerProfileResponse savePlayerResp = message as SavePlayerProfileResponse;
                    updateSavePlayerProfile(savePlayerResp);
                }
                else if (message is SaveGameResponse)
                {
                    SaveGameResponse saveGameResp = message as SaveGameResponse;
                    updateSaveGame(saveGameResp);
                }
                else if (message is LoadGameResponse)
                {
                    LoadGameResponse loadGameResp = message as LoadGameResponse;
                    updateLoadGame(loadGameResp);
                }
                else if (message is CreateGameResponse)
                {
                    CreateGameResponse createGameResp = message as CreateGameResponse;
                    updateCreateGame(createGameResp);
                }
                else if (message is PublishThirdPartyMessageResponse)
                {
                    PublishThirdPartyMessageResponse publishGameResp = message as PublishThirdPartyMessageResponse;
                    updateFacebookPublish(publishGameResp);
                }
                else
                {
                    // Any other message type is only logged.
                    UnityEngine.Debug.Log("Received Unhandled Message " + message);
                }
            }
        }
    }

    #endregion

    #region Public Function

    /// <summary>
    /// Unlike LogIn, this is ignored silently when the connection is not ready; nothing is parked.
    /// An empty PlayerProfile is sent as the new account's profile.
    /// </summary>
    public void SignUp(string login, string pass)
    {
        if (nuggetaPlug != null && IsReady)
        {
            PlayerProfile profileCreated = new PlayerProfile();
            // Kept so that updateSignUp can log the new account in.
            password = pass;
            nuggetaPlug.signUp(login, pass, profileCreated);
        }
    }

    /// <summary> 
    /// Updates the Sign Up
    /// 
    /// </summary>	
    private void updateSignUp(SignUpResponse message)
    {
        SignUpStatus signUpStatus = message.getSignUpStatus();
        if (signUpStatus == SignUpStatus.ACCOUNT_CREATED)
        {
            UnityEngine.Debug.Log("Place your code here when ACCOUNT_CREATED");
            // The name comes from the server reply and is stored in ProfileName before LogIn is
            // called. LogIn sends the request only while ConnectedPlayer is null; if it is set,
            // the names now match and LogIn returns.
            IsConnected = true;
            ProfileName = message.getPlayer().getName();
            LogIn(ProfileName, password);
            // Emptied whether or not LogIn sent a request.
            password = string.Empty;
        }
        else if (signUpStatus == SignUpStatus.ACCOUNT_ALREADY_EXISTS)
        {
            UnityEngine.Debug.Log("Place your code here when ACCOUNT_ALREADY_EXISTS");
            // The localized text comes from LocalizationManager. The other statuses show the fixed
            // "Internal Error" text.
            this.ErrorToDisplay = LocalizationManager.Instance.GetString(LocalizationID.LANG_ACCOUNTALREADYEXISTS);
        }
        else if (signUpStatus == SignUpStatus.INVALID_CALL)
        {
            UnityEngine.Debug.Log("Place your code here when INVALID_CALL");
            this.ErrorToDisplay = "Internal Error";
        }
        else if (signUpStatus == SignUpStatus.INTERNAL_ERROR)
        {
            UnityEngine.Debug.Log("Place your code here when INTERNAL_ERROR");
            this.ErrorToDisplay = "Internal Error";
        }
    }

    /// <summary> 
    /// Login with the current player's credentials.
    /// 
    /// </summary>		
    public void LogIn(string login, string password)
    {
        // There are three paths. If the connection is not ready, the login is parked. If a player
        // is loaded, the same name does nothing and a different name logs out first. Otherwise the
        // login request is sent.
        if (nuggetaPlug != null && IsReady)
        {
            // ConnectedPlayer is set only when the profile reply arrives. Between login success
            // and that reply, this check fails, so the request is sent again.
            if (IsConnected && ConnectedPlayer != null)
            {
                // Only the name is compared. For example, with "ann" loaded, LogIn("ann",
                // anything) returns without checking the password.
                if (ProfileName == login)
                {
                    return;
                }

                // The pending fields are filled after LogOut, which is still in time. updateLogout
                // runs only from a later pump in Update, never inside this call.
                LogOut();
                connectAfterLogoutName = login;
                connectAfterLogoutPassword = password;
            }
            else
            {
                nuggetaPlug.login(login, password);
            }
        }
        else
        {
            // Overwrites any login parked earlier. It is replayed only when ConnectionReady
            // arrives.
            connectAfterLogoutName = login;
            connectAfterLogoutPassword = password;
        }
    }

    /// <summary> 
    /// Updates the login loop
    /// 
    /// </summary>	
    private void updateLogin(LoginResponse message)
    {
        // On success ConnectedPlayer is still null; only the name and IsConnected are set here.
        // Error statuses leave IsConnected as it was and set ErrorToDisplay.
        LoginStatus loginStatus = message.getLoginStatus();
        if (loginStatus == LoginStatus.CONNECTED)
        {			
		    UnityEngine.Debug.Log("Place your code here when CONNECTED");
            IsConnected = true;
            ProfileName = message.getPlayer().getName();
            // Starts the chain: profile reply, then load or create the saved game.
            nuggetaPlug.getPlayerProfile();
        }
	    else if(loginStatus == LoginStatus.INVALID_LOGIN)
	    {
		    UnityEngine.Debug.Log("Place your code here when INVALID_LOGIN");
            this.ErrorToDisplay = LocalizationManager.Instance.GetString(LocalizationID.LANG_INVALIDLOGIN);
	    }
	    else if(loginStatus == LoginStatus.ALREADY_CONNECTED)
	    {
		    UnityEngine.Debug.Log("Place your code here when ALREADY_CONNECTED");
            this.ErrorToDisplay = LocalizationManager.Instance.GetString(LocalizationID.LANG_ALREADYCONNECTED);
	    }
	    else if(loginStatus == LoginStatus.INVALID_CALL)
	    {
		    UnityEngine.Debug.Log("Place your code here when INVALID_CALL");
            this.ErrorToDisplay = "Internal Error";
	    }
	    else if(loginStatus == LoginStatus.INTERNAL_ERROR)
	    {
		    UnityEngine.Debug.Log("Place your code here when INTERNAL_ERROR");
            this.ErrorToDisplay = "Internal Error";
	    }
    }

    /// <summary> 
    /// Login with the current player's facebook profile.
    /// 
    /// </summary>		
    public void LogInFacebook()
    {
        // Mirrors LogIn, but the test for an existing session is facebookId instead of the name. A
        // Facebook session returns; a name session is logged out first and the Facebook login is
        // parked.
        if (nuggetaPlug != null && IsReady)
        {
            if (IsConnected && ConnectedPlayer != null)
            {
                if (facebookId != string.Empty)
                {
                    return;
                }

                LogOut();
                connectFacebookAfterLogout = true;
            }
            else
            {
                // No credentials are passed; only the login source is given.
                nuggetaPlug.thirdPartyLogin(global::com.nuggeta.ngdl.nobjects.LoginSource.FACEBOOK);
            }
        }
        else
        {
            // Parked until ConnectionReady, where it runs only if no name login is also parked.
            connectFacebookAfterLogout = true;
        }
    }

    /// <summary> 
    /// Updates the login facebook loop
    /// 
    /// </summary>	
    private void updateFacebookLogin(ThirdPartyLoginResponse message)
    {
        ThirdPartyLoginStatus loginStatus = message.getThirdPartyLoginStatus();
        if (loginStatus == ThirdPartyLoginStatus.CONNECTED)
        {			
		    UnityEngine.Debug.Log("Place your code here when CONNECTED");
            IsConnected = true;
            ProfileName = message.getPlayer().getName();
            // Stored so that PublishOnFacebook can post, and so that later LogInFacebook calls
            // return early.
            facebookId = message.getPlayer().getThirdPartyId();
            nuggetaPlug.getPlayerProfile();
        }
	    else if(loginStatus == ThirdPartyLoginStatus.INVALID_LOGIN)
	    {
		    UnityEngine.Debug.Log("Place your code here when INVALID_LOGIN");
            this.ErrorToDisplay = LocalizationManager.Instance.GetString(LocalizationID.LANG_INVALIDLOGIN);
	    }
	    else if(loginStatus == ThirdPartyLoginStatus.ALREADY_CONNECTED)
	    {
		    UnityEngine.Debug.Log("Place your code here when ALREADY_CONNECTED");
            this.ErrorToDisplay = LocalizationManager.Instance.GetString(LocalizationID.LANG_ALREADYCONNECTED);
	    }
	    else if(loginStatus == ThirdPartyLoginStatus.INVALID_CALL)
	    {
		    UnityEngine.Debug.Log("Place your code here when INVALID_CALL");
            this.ErrorToDisplay = "Internal Error";
	    }
	    else if(loginStatus == ThirdPartyLoginStatus.INTERNAL_ERROR)
	    {
		    UnityEngine.Debug.Log("Place your code here when INTERNAL_ERROR");
            this.ErrorToDisplay = "Internal Error";
	    }
    }

    /// <summary> 
    /// Logout of the current session.
    /// 
    /// </summary>		
    public void LogOut()
	{
        // Sends the request only. Session state is reset only when the SUCCESS reply reaches
        // updateLogout, and it stays as it is if the connection is not ready.
        if (nuggetaPlug != null && IsReady)
        {
            nuggetaPlug.logout();
        }
	}

    /// <summary> 
    /// Updates the logout loop
    /// 
    /// </summary>	
    private void updateLogout(LogoutResponse message)
    {
        LogoutStatus logoutStatus = message.getLogoutStatus();
        if (logoutStatus == LogoutStatus.SUCCESS)
        {			
		    UnityEngine.Debug.Log("Place your code here when SUCCESS");
            // Resets every session field. With Game null, SaveGame does nothing until the next
            // load succeeds.
            IsConnected = false;
            ConnectedPlayer = null;
            ProfileName = string.Empty;
            facebookId = string.Empty;
            Game = null;

            // With ConnectedPlayer now null, a parked LogIn takes its send path instead of logging
            // out again.
            if (connectAfterLogoutName != string.Empty)
            {
                LogIn(connectAfterLogoutName, connectAfterLogoutPassword);
                connectAfterLogoutPassword = string.Empty;
                connectAfterLogoutName = string.Empty;
            }
            else if (connectFacebookAfterLogout)
            {
                LogInFacebook();
                connectFacebookAfterLogout = false;
            }
            else
            {
            }
        }
        else if (logoutStatus == LogoutStatus.FAILURE)
	    {
		    // On failure the session stays as it was, and any parked login stays parked and is not
		    // replayed here.
		    UnityEngine.Debug.Log("Place your code here when FAILURE");
            this.ErrorToDisplay = "Internal Error";
	    }
	    else if(logoutStatus == LogoutStatus.INTERNAL_ERROR)
	    {
		    UnityEngine.Debug.Log("Place your code here when INTERNAL_ERROR");
            this.ErrorToDisplay = "Internal Error";
	    }
    }

    /// <summary> 
    /// Updates the profile update loop
    /// 
    /// </summary>	
	private void updatePlayerProfile(GetPlayerProfileResponse message)
	{
		GetPlayerProfileStatus getPlayerStatus = message.getGetPlayerProfileStatus();
		if(getPlayerStatus == GetPlayerProfileStatus.SUCCESS)
		{		
            UnityEngine.Debug.Log("GetPlayerProfileResponse SUCCESS");
			// ConnectedPlayer must be set before LoadGame, which does nothing while it is null.
			ConnectedPlayer = message.getProfile();
			SaveManager.Instance.Load();
            LoadGame();
		}
		else if(getPlayerStatus == GetPlayerProfileStatus.FAILURE)
		{
			UnityEngine.Debug.Log("Place your code here when FAILURE");
            this.ErrorToDisplay = "Internal Error";
		}
		else if(getPlayerStatus == GetPlayerProfileStatus.INVALID_CALL)
		{
			UnityEngine.Debug.Log("Place your code here when INVALID_CALL");
            this.ErrorToDisplay = "Internal Error";
		}
		else if(getPlayerStatus == GetPlayerProfileStatus.INTERNAL_ERROR)
		{
			UnityEngine.Debug.Log("Place your code here when INTERNAL_ERROR");
            this.ErrorToDisplay = "Internal Error";
		}
	}

    /// <summary> 
    /// Saves the connected player 
    /// 
    /// </summary>	
    public void SavePlayer()
	{
		// ConnectedPlayer stays set after ConnectionFail drops the plug, so both are checked.
		if (nuggetaPlug != null && ConnectedPlayer != null)
		{
			// The outcome is only logged by updateSavePlayerProfile; no state changes and
			// ErrorToDisplay is not set.
			nuggetaPlug.savePlayerProfile(ConnectedPlayer);
		}
	}

    /// <summary> 
    /// Updates the profile save loop
    /// 
    /// </summary>	
	private void updateSavePlayerProfile(SavePlayerProfileResponse message)
	{
		// Each status is only logged; none changes state.
		SavePlayerProfileStatus savePlayerStatus = message.getSavePlayerProfileStatus();
		if(savePlayerStatus == SavePlayerProfileStatus.SUCCESS)
		{
			UnityEngine.Debug.Log("Place your code here when SUCCESS");
		}
		else if(savePlayerStatus == SavePlayerProfileStatus.INVALID_CALL)
		{
			UnityEngine.Debug.Log("Place your code here when INVALID_CALL");
		}
		else if(savePlayerStatus == SavePlayerProfileStatus.INTERNAL_ERROR)
		{
			UnityEngine.Debug.Log("Place your code here when INTERNAL_ERROR");
		}
	}


    /// <summary> 
    /// Saves the game of the connected player
    /// 
    /// </summary>	
    public void SaveGame()
    {
		// Game is null until a load succeeds and again after logout, so saving before then does
		// nothing. It stays set after ConnectionFail drops the plug.
		if (nuggetaPlug != null && Game != null)
		{
			// The outcome is only logged by updateSaveGame.
			nuggetaPlug.saveGame(Game);
		}
    }

    /// <summary> 
    /// Updates the game save loop
    /// 
    /// </summary>	
	private void updateSaveGame(SaveGameResponse message)
	{
		// No status changes state, and a status not listed here is ignored.
		SaveGameStatus saveGameStatus = message.getSaveGameStatus();
		if(saveGameStatus == SaveGameStatus.SUCCESS)
		{			
		    UnityEngine.Debug.Log("Save game SUCCESS");
		}
        else if (saveGameStatus == SaveGameStatus.INVALID_CALL)
		{
			UnityEngine.Debug.Log("Place your code here when INVALID_CALL");
		}
		else if(saveGameStatus == SaveGameStatus.INTERNAL_ERROR)
		{
			UnityEngine.Debug.Log("Place your code here when INTERNAL_ERROR");
		}
        else if (saveGameStatus == SaveGameStatus.NOT_SUPPORTED_IN_CONNECTED_MODE)
        {
            UnityEngine.Debug.Log("Place your code here when NOT_SUPPORTED_IN_CONNECTED_MODE");
        }
        else if (saveGameStatus == SaveGameStatus.UNKNOWN_GAME_ID)
        {
            UnityEngine.Debug.Log("Place your code here when UNKNOWN_GAME_ID");
        }
    }

    /// <summary> 
    /// Load the game of the connected player
    /// 
    /// </summary>	
    public void LoadGame()
    {
        // Does nothing without a profile. A profile with an empty saved game id gets a new game
        // instead. For example, a new account has an empty id, so the steps are CreateGame, then
        // updateCreateGame on SUCCESS stores the id, then LoadGame, then updateLoadGame sets Game.
        if (ConnectedPlayer != null)
        {
            if (ConnectedPlayer.getSavedGameId() != string.Empty)
            {
                // The result arrives in updateLoadGame.
                nuggetaPlug.loadGame(ConnectedPlayer.getSavedGameId());
            }
            else
            {
                CreateGame();
            }
        }
    }
	
    /// <summary> 
    /// Updates the game load loop
    /// 
    /// </summary>	
	private void updateLoadGame(LoadGameResponse message)
	{
		LoadGameStatus loadGameStatus = message.getLoadGameStatus();
		if(loadGameStatus == LoadGameStatus.SUCCESS)
		{
			UnityEngine.Debug.Log("Load Game SUCCESS");
            // Game is set before the menu refresh, so RefreshButtonState sees it. Unity's bool
            // test on mainMenu is false when no MainMenu is in the current scene, and then nothing
            // is refreshed.
            Game = message.getGame();
            MainMenu mainMenu = FindObjectOfType(typeof(MainMenu)) as MainMenu;
            if (mainMenu)
            {
                mainMenu.RefreshButtonState();
            }
		}
        else if (loadGameStatus == LoadGameStatus.INVALID_CALL)
		{
            UnityEngine.Debug.Log("Place your code here when INVALID_CALL");
            // Every failure status falls back to creating a new game. On success, the new id
            // replaces the saved one on ConnectedPlayer.
            CreateGame();
		}
		else if(loadGameStatus == LoadGameStatus.INTERNAL_ERROR)
		{
			UnityEngine.Debug.Log("Place your code here when INTERNAL_ERROR");
            CreateGame();
		}
        else if (loadGameStatus == LoadGameStatus.NOT_SUPPORTED_IN_CONNECTED_MODE)
        {
            UnityEngine.Debug.Log("Place your code here when NOT_SUPPORTED_IN_CONNECTED_MODE");
            CreateGame();
        }
        else if (loadGameStatus == LoadGameStatus.UNKNOWN_GAME_ID)
        {
            UnityEngine.Debug.Log("Place your code here when UNKNOWN_GAME_ID");
            CreateGame();
        }
    }

    /// <summary> 
    /// Create the saved game of the connected player.<br/>
    /// The game won't be created if the player is not connected
    /// 
    /// </summary>
    /// <returns>True if the player has connected, false else</returns>
    public bool CreateGame()
    {
        // Returns true as soon as the request is sent, not when the game exists; the result comes
        // later in updateCreateGame.
        if (ConnectedPlayer != null)
        {
            nuggetaPlug.createGame();
            return true;
        }
        return false;
    }

    /// <summary> 
    /// Updates the game create loop
    /// 
    /// </summary>	
    private void updateCreateGame(CreateGameResponse message)
    {
        CreateGameStatus createGameStatus = message.getCreateGameStatus();
        if (createGameStatus == CreateGameStatus.SUCCESS)
        {
            UnityEngine.Debug.Log("Update create game SUCCESS");
            // The id is stored only on the local profile, and LoadGame then loads that game. On
            // failure the id is emptied, so the next LoadGame call asks to create a game again.
            ConnectedPlayer.setSavedGameId(message.getGameId());
            LoadGame();
        }
        else if (createGameStatus == CreateGameStatus.INVALID_CALL)
        {
            UnityEngine.Debug.Log("Place your code here when INVALID_CALL");
            ConnectedPlayer.setSavedGameId(string.Empty);
        }
        else if (createGameStatus == CreateGameStatus.INTERNAL_ERROR)
        {
            UnityEngine.Debug.Log("Place your code here when INTERNAL_ERROR");
            ConnectedPlayer.setSavedGameId(string.Empty);
        }
    }

    /// <summary> 
    /// Publishes a message on the player's facebook wall.<br/>
    /// 
    /// The message won't be published if the player is not connected with facebook.
    /// 
    /// </summary>
    /// <param name="title">the title of the message</param>
    /// <param name="message">the other part of the message on the wall</param>
    public void PublishOnFacebook(string title, string message)
    {
        // Only a Facebook session has a non-empty id, so other sessions publish nothing.
        if (facebookId != string.Empty)
        {
            nuggetaPlug.publishThirdPartyMessage(facebookId, title, message, null, string.Empty);
        }
    }

    /// <summary> 
    /// Updates the facebook publish loop
    /// 
    /// </summary>	
    private void updateFacebookPublish(PublishThirdPartyMessageResponse message)
    {
        // Each status is only logged; none changes state.
        PublishThirdPartyMessageStatus publishStatus = message.getPublishThirdPartyMessageStatus();
        if (publishStatus == PublishThirdPartyMessageStatus.THIRD_PARTY_AUTHENTICATION_REQUIRED)
        {
            UnityEngine.Debug.Log("Place your code here when THIRD_PARTY_AUTHENTICATION_REQUIRED");
        }
        else if (publishStatus == PublishThirdPartyMessageStatus.SUCCESS)
        {
            UnityEngine.Debug.Log("Place your code here when SUCCESS");
        }
        else if (publishStatus == PublishThirdPartyMessageStatus.INVALID_CALL)
        {
            UnityEngine.Debug.Log("Place your code here when INVALID_CALL");
        }
        else if (publishStatus == PublishThirdPartyMessageStatus.INTERNAL_ERROR)
        {
            UnityEngine.Debug.Log("Place your code here when INTERNAL_ERROR");
        }
    }
    /// <summary> 
    /// Disconnect from the session.
    /// 
    /// </summary>	
    void OnApplicationQuit()
    {
        // A started plug is stopped, ready or not; after ConnectionFail it is already null.
        if (nuggetaPlug != null)
        {
            // Stops the plug when the application quits.
            nuggetaPlug.stop();
        }
    }
	#endregion
}
