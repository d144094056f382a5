/*
 * Holds global game state in one lazily created instance: option values, pause and loading flags,
 * the known player accounts and the current Player. Init loads saved data once through SaveManager
 * and falls back to a fresh profile. It then locates CommonAssets and applies the quality level.
 * RegisterPlayer then binds a Player object to LastPlayer and to the RealTimeGame option.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Net;

///--------------------------------------------------------------------------------
///--------------------------------------------------------------------------------
/// <summary>
/// The game manager is the master of all Managers.
/// The game manager is a singleton, that can only be accessed from the GameManager.Instance variable.
/// </summary>
public class GameManager
{
    /// <summary>
    /// Created on first access of Instance; the private constructor keeps other code from making a
    /// second copy.
    /// </summary>
    private static GameManager _instance; //< The singleton for the manager

    //Options parameters 
    public bool Fullscreen;
    public int ScreenWidth;
    public int ScreenHeight;
    public float MusicVolume = 0.5f;
    public float FxVolume = 0.5f;
    public bool HardwareCursor;
    public bool RealTimeGame;
    public bool HighQuality;
    public CommonAssets CommonAssets; 
    public bool IsPaused; //< Value that tell if the game is paused 
    public bool DidacticielDisplay; //< Value that tell if the didacticiel is paused 
    public bool IntroPlaying; //< Value that tell if the Intro is playing 
    public bool IsPauseMenuOpened;// < Value that tell if the Pause is Playing 
    public int DisplayAd;
    public bool IsLoading;    
    public TallariaSDKManager TallariaSDK;
	public bool DemoScreenDisplayed;

    //Players
    public string LastPlayer = string.Empty;
    /// <summary>
    /// Player, PlayerAccountType and PlayerPassword are parallel lists: entry i of each describes
    /// the same account, and AddPlayer keeps them aligned by appending to all three.
    /// </summary>
    public List<string> Player = new List<string>();
    public List<int> PlayerAccountType = new List<int>();
    public List<string> PlayerPassword = new List<string>();
    public Player CurrentPlayer;

    public float TimeMultiplicator = 1.0f;
    
    public bool IsDemo = true;
    public bool IsAmazon = true;
    public int levelMaxDemo = 2;

    /// <summary>
    /// Guards the save load, so repeated Init calls only redo the CommonAssets lookup and the
    /// quality setting.
    /// </summary>
    private bool _isInitialized;

    public string NextSceneToLoad = String.Empty;

    private GameManager()
    {
    }

    public static GameManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameManager();
            }
            return _instance;
        }
    }

    public void Init()
    {
        if (!_isInitialized)
        {
            try
            {
				// A false result and any exception both end in CreateNewProfile, so the options
				// hold values after the first Init either way.
				if (SaveManager.Instance.Load() == false)
                {					
					CreateNewProfile();
					
                }
            }
            catch (Exception ex)
            {
                Debug.Log("Loading failed " + ex);
                CreateNewProfile();
            }
            _isInitialized = true;
        }

        //Init the commonAssets if it's null 
        if (!CommonAssets)
        {
            CommonAssets = UnityEngine.Object.FindObjectOfType(typeof (CommonAssets)) as CommonAssets;
        }

        // The levels are indexes into the project's quality settings list, applied on every Init
        // call and not only the first.
        if (!HighQuality)
        {
            QualitySettings.SetQualityLevel(1);
        }
        else
        {
            QualitySettings.SetQualityLevel(5);
        }

		
    }

    /// <summary>
    /// When saved binary fails and we have to create new profile
    /// </summary>
    public void CreateNewProfile()
    {		
		// Fresh profiles use full volume, unlike the 0.5 field defaults, and take their language
		// from the operating system.
		MusicVolume = 1.0f;
		FxVolume = 1.0f;
		LocalizationManager.Instance.InitLanguage();
		HighQuality = false;
		
        ScreenHeight = Screen.height;
        ScreenWidth = Screen.width;
        
        // Uses the last entry of the supported resolution list; when the list is empty, the
        // current screen size set above is kept.
        if (Screen.resolutions.GetLength(0) > 0)
        {
            Resolution resol = Screen.resolutions[Screen.resolutions.GetLength(0) - 1];

            ScreenHeight = resol.height;
            ScreenWidth = resol.width;
        }

        Fullscreen = Screen.fullScreen;
    }
	

    public void RegisterPlayer(Player player)
    {
        CurrentPlayer = player;

        // A failed load means a new player, which is initialised and named. A successful load
        // whose saved RealTime differs from the option sets ResetTime, e.g. saved true while
        // RealTimeGame is false.
        if (!SaveManager.Instance.LoadPlayer(LastPlayer))
        {
            player.Init();

            CurrentPlayer.PlayerName = LastPlayer;
            player.PlayerName = LastPlayer;                                    
        }
        else if ((!player.RealTime && RealTimeGame) || player.RealTime && !RealTimeGame)
        {
            player.ResetTime = true;
        }

        player.RealTime = RealTimeGame;
        player.PlayerName = LastPlayer;
    }

    public void onConfirmation(bool answer, string text)
    {
        Instance.IsPaused = false;
        if(answer)
        { 
        }
    }

    public void LoadScene(string scene)
    {
        NextSceneToLoad = scene;

        // Only the target name is stored; the scene actually loaded is the one named Loading.
        Application.LoadLevel("Loading");
    }

    public void Pause(bool paused)
    {
        IsPaused = paused;
    }

    public void AddPlayer(string name, int type, string password)
    {
        Player.Add(name);
        PlayerAccountType.Add(type);
        PlayerPassword.Add(password);
    }

    
     public bool CheckForInternetConnection()
     {
 		try
 		{
 
            // Success of the DNS lookup is the only test, and any exception returns false. The
            // call blocks until the lookup ends.
            IPHostEntry hostEntry = Dns.GetHostEntry("www.google.com");
			return true;			
		}
		catch
		{
			return false;
		}
    }
    
}
