/*
 * Draws the settings screen, reached from the main menu or in game, with music and effects
 * sliders, a language picker, a quality toggle and an OK button. Start builds a filtered list of
 * screen resolutions, scales fonts to the screen and loads the saved settings into local fields
 * through ReadSettings. OnGUI edits those local copies; volumes, language and quality take effect
 * at once, while OK hands everything to WriteSettings, which stores it on GameManager and saves.
 * Leaving in game, by OK or by a click outside the window, unpauses, adds a PauseMenu to the
 * current player and removes this component.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



public class OptionsMenu : BaseMenu     
{    
    private Texture _optionsBackgroundTexture;
	private Texture _optionsSliderBackground;
	private Texture _optionsSliderFull;
	private Texture _optionsMusicIcon;
	private Texture _optionsFxIcon;
	private Texture _optionsResolutionIcon;
	private Texture _mainMenuBackground;
	private Texture[] _optionsLanguagesFlags;
	/// <summary>
	/// Candidate resolutions built in Start; _resolution holds the index of the one matching the
	/// current screen, or -1 while none has matched.
	/// </summary>
	private List<Resolution> _availableResolutions = new List<Resolution>();
	private bool _fullscreen;
	private bool _hardwareCursor;
	private bool _realtime;
	private float _musicVolume = 0.5f;
	private float _fxVolume = 0.5f;
	private int _currentLanguage;
	private int _screenWidth;
	private int _screenHeight;
	private bool _highQuality = true;
	private int _resolution = -1;

	private GUIStyle _Titles;
	private GUIStyle _Label;
	private GUIStyle _HayButton;
	private CommonAssets _commonAssets;
	/// <summary>
	/// Set when the effects slider changes; Update turns it into one click sound once the mouse
	/// button is released.
	/// </summary>
	private bool _launchSound;

	public bool IsInGame;
	public int Depth = 1;	
	
	/// <summary>
	/// Pixel size of a 2048:1536 image scaled to cover the whole screen, computed at the end of
	/// Start.
	/// </summary>
	private float backgroundHeight;
	private float backgroundWidth;

	

    // Use this for initialization
    private void Start()
    {
		_backgroundTexture = MenuManager.Instance.MenuAssets.BackgroundTexture;
        _mainMenuBackground = MenuManager.Instance.MenuAssets.MainMenuBackground;
		_commonAssets = GameManager.Instance.CommonAssets;
		_skin = _commonAssets.CommonMenuSkin;
		
		_optionsBackgroundTexture = MenuManager.Instance.MenuAssets.OptionsBackgroundTexture;
		_optionsSliderBackground = MenuManager.Instance.MenuAssets.OptionsSliderBackground;
		_optionsSliderFull = MenuManager.Instance.MenuAssets.OptionsSliderFull;
        _optionsLanguagesFlags = MenuManager.Instance.MenuAssets.OptionsLanguagesFlags;

        Resolution[] resolutions = Screen.resolutions;
		// Filter missing resolutions
		foreach(Resolution resolution in resolutions)
		{
			// Keeps only modes of at least 800x600 that are at least as wide as 4:3; Approximately
			// lets an exact 4:3 mode pass despite float rounding. 1280x1024 (ratio 1.25) is
			// dropped, 1920x1080 (1.78) is kept.
			float ratio = (float)resolution.width / (float)resolution.height;
			if(resolution.width >= 800 && resolution.height >= 600)
			{
				if(ratio >= 4f / 3f || Mathf.Approximately(ratio,4f / 3f))
				{
					string txt = resolution.width + "x" + resolution.height;
					if(Screen.width == resolution.width && Screen.height == resolution.height)
					{
						// Count before Add is the index this entry is about to receive.
						_resolution = _availableResolutions.Count;
						txt += " *";
					}
					
					Debug.Log(txt);
					_availableResolutions.Add(resolution);
				}
			}
		}
		
		// On a pas trouvé la résolution de l'écran dans la liste
		// On essaie de la retrouver approximativement
		if(_resolution == -1)
		{
			// But at least, one is available
			if(_availableResolutions.Count > 0)
			{
                Debug.Log("Resolution not found... guessing");
                // Falls back to matching the width alone; the loop does not stop early, so with
                // several matches the last one wins, and _resolution stays -1 if no width matches.
                for (int i = 0; i < _availableResolutions.Count; i++)
                {
                    if (Screen.width == _availableResolutions[i].width)
                    {
                        _resolution = i;
                    }
                }
				
			}
			// We use a biased one
			else
			{
                Debug.Log("No available resolution...");
				// We had the one in use (not detected as available by the engine)
				Resolution res = new Resolution();
				res.width = Screen.width;
				res.height = Screen.height;
				_availableResolutions.Add(res);
				_resolution = 0;
				
				// On peut avoir des resolutions non détectés
				if(Application.isEditor)
				{
					// The current size stays at index 0; these three fixed modes are appended
					// after it.
					Resolution res1 = new Resolution();
					res1.width = 800;
					res1.height = 600;
					_availableResolutions.Add(res1);
					
					Resolution res2 = new Resolution();
					res2.width = 1024;
					res2.height = 768;
					_availableResolutions.Add(res2);
					
					Resolution res4 = new Resolution();
					res4.width = 1680;
					res4.height = 1050;
					_availableResolutions.Add(res4);
				}
			}
		}
		
		

        // Title and label fonts scale with the window height (75% of the screen): 54 and 45 px at
        // 1080.
        _Titles = LocalizationManager.Instance.AdaptFont(_skin.GetStyle("Titles"), Screen.height * 75 / 100 / 15);
        _Label = LocalizationManager.Instance.AdaptFont(_skin.label, Screen.height * 75 / 100 / 18);

        string _buttonColor = "Dry"; 
        _HayButton = LocalizationManager.Instance.AdaptFont(GameManager.Instance.CommonAssets.CommonMenuSkin.GetStyle("HayButton" + _buttonColor), Screen.height / 30);


        // Read settings
		ReadSettings();
		
		// Replaces the stored fullscreen flag ReadSettings just loaded with the screen's actual
		// state.
		_fullscreen = Screen.fullScreen;

		
		int sWidth =2048;
		int sHeight =1536;
		
		// Fits the image to the screen height first and, if that leaves it narrower than the
		// screen, fits the width instead. At 1920x1080, 1440 wide is too narrow, so it becomes
		// 1920 by 1440.
		backgroundHeight = Screen.height;
		backgroundWidth = backgroundHeight*sWidth/sHeight;
		if(Screen.width  > backgroundWidth){
			backgroundWidth = Screen.width;
			backgroundHeight = backgroundWidth*sHeight/sWidth;
		}
		
    }
	
	private void Update()
	{
		// Playing the click on release gives one sound per slider drag rather than one per changed
		// value.
		if(_launchSound && Input.GetMouseButtonUp(0))
		{
			_launchSound = false;
            MenuManager.Instance.ClicButton();
		}
	}

    private void OnGUI()
    {
        GUI.depth = Depth;

        // The previous skin is restored at the end of OnGUI so other GUI code keeps its own.
        GUISkin previousSkin = GUI.skin;
        GUI.skin = _skin;

        if (!IsInGame)
        {
            // The main-menu background keeps its 1679:878 proportion at full screen height,
            // centred horizontally, and is drawn only outside the game.
            GUI.DrawTexture(new Rect((Screen.width / 2) - (Screen.height * 1679 / 878 / 2f), 0, Screen.height * 1679 / 878, Screen.height), _mainMenuBackground);
        }
		

		// The window is 75% of the screen height with a 1470:915 proportion; 1080 gives 810 by
		// 1301, and the inner group below is 92% by 77% of that, 1196 by 623.
		int sizeY = Screen.height * 75 / 100;
		int sizeX = sizeY * 1470 / 915;
		Rect windowRect = new Rect((Screen.width - sizeX) / 2, (Screen.height - sizeY) / 2, sizeX, sizeY);
		GUI.DrawTexture(windowRect, _backgroundTexture);

        if (IsInGame)
        {
            // Checked before any control is drawn, so a mouse press outside the window closes the
            // menu.
            _checkOutsideClick(Event.current, windowRect);
        }

        // All the layout below is relative to this group.
        int innerWidth = sizeX*92/100;
        int innerHeight = sizeY*77/100;
        Rect newRect = new Rect((Screen.width - innerWidth) / 2, (Screen.height - innerHeight) / 2, innerWidth, innerHeight);
        GUI.BeginGroup(newRect);

        GUI.DrawTexture(new Rect(innerWidth*0.06f , 0, innerWidth*0.89f, innerHeight), _optionsBackgroundTexture);

        GUIStyle thumbStyle = _skin.horizontalSliderThumb;
        // GUIStyle is a reference type, so this resizes the skin's own thumb style for every
        // slider drawn with this skin.
        thumbStyle.fixedWidth = innerHeight * 18 / 100;
        thumbStyle.fixedHeight = thumbStyle.fixedWidth * 9 / 10;
		Rect titlesPos = new Rect(0,innerHeight/40,innerWidth,innerHeight/10);
		GUI.Label(titlesPos, LocalizationManager.Instance.GetString(LocalizationID.LANG_SETTINGS_TITLE), _Titles);
		
        // MUSIC
        Rect windowMusicRect = new Rect(0, innerHeight * 10 / 100, innerWidth, innerHeight * 20 / 100);
        GUI.BeginGroup(windowMusicRect);
        
        Rect musicBackgroundRect = new Rect(innerWidth * 40 / 100, innerHeight * 6 / 100, innerWidth * 51 / 100, innerHeight * 7 / 100);
        GUI.DrawTexture(musicBackgroundRect, _optionsSliderBackground);
        // A clipping group as wide as the volume fraction: the full-bar texture inside it shows
        // only its left part, for example half of it at volume 0.5.
        GUI.BeginGroup(new Rect(musicBackgroundRect.x, musicBackgroundRect.y, musicBackgroundRect.width * _musicVolume, musicBackgroundRect.height));
        GUI.DrawTexture(new Rect(0, 0, musicBackgroundRect.width, musicBackgroundRect.height), _optionsSliderFull);
        GUI.EndGroup();
        _musicVolume = GUI.HorizontalSlider(new Rect(innerWidth * 38 / 100, 0, innerWidth * 55 / 100, innerHeight * 12 / 100), _musicVolume, 0.0f, 1.0f, _skin.horizontalSlider, _skin.horizontalSliderThumb);
		// GameManager.MusicVolume changes only in WriteSettings, so once the slider moves this
		// block reapplies the volume on every OnGUI call until OK is pressed.
		if(_musicVolume != GameManager.Instance.MusicVolume)
		{
			
			AudioSource music = null;
            if (IsInGame)
            {
                music = GameObject.Find("Music").GetComponent<AudioSource>();
            }
            else
            {
                // In the menus the intro music is started when the volume is above zero and it is
                // not playing.
                music = GameObject.Find("MusicIntro").GetComponent<AudioSource>();
                if (_musicVolume > 0 && !music.isPlaying)
                {
                    music.Play();
                }
            }
			music.volume = _musicVolume;
		}	
		
		GUI.Label(new Rect(innerWidth * 13 / 100, innerHeight * 3 / 100, innerWidth * 50 / 200, innerHeight * 12 / 100), LocalizationManager.Instance.GetString(LocalizationID.LANG_SETTINGS_MUSIC), _Label);        
        GUI.EndGroup();
		
		// SOUND
		Rect windowSoundRect = new Rect(0, innerHeight * 30 / 100, innerWidth, innerHeight*20/100);
		GUI.BeginGroup(windowSoundRect);
		Rect soundBackgroundRect = new Rect(innerWidth * 40 / 100, innerHeight * 6 / 100, innerWidth * 51 / 100, innerHeight * 7 / 100);
        GUI.DrawTexture(soundBackgroundRect, _optionsSliderBackground);
		GUI.BeginGroup(new Rect(soundBackgroundRect.x,soundBackgroundRect.y,soundBackgroundRect.width * _fxVolume,soundBackgroundRect.height));
		GUI.DrawTexture(new Rect(0,0,soundBackgroundRect.width,soundBackgroundRect.height),_optionsSliderFull);
		GUI.EndGroup();
        _fxVolume = GUI.HorizontalSlider(new Rect(innerWidth * 38 / 100, 0, innerWidth * 55 / 100, innerHeight * 12 / 100), _fxVolume, 0.0f, 1.0f, _skin.horizontalSlider, _skin.horizontalSliderThumb);
		// FxVolume is written at once, so this branch runs only on the call where the slider value
		// changes.
		if(_fxVolume != GameManager.Instance.FxVolume)
		{
			GameManager.Instance.FxVolume = _fxVolume;
			_launchSound = true;
		}
		GUI.Label(new Rect(innerWidth * 13 / 100, innerHeight * 3 / 100, innerWidth * 50 / 200, innerHeight * 12 / 100), LocalizationManager.Instance.GetString(LocalizationID.LANG_SETTINGS_SOUND), _Label);
		
		GUI.EndGroup();
		
		// LANGUAGE
		GUI.Label(new Rect(innerWidth * 13 / 100, innerHeight * 100 / 200, innerWidth * 50 / 200, innerWidth * 14 / 100), LocalizationManager.Instance.GetString(LocalizationID.LANG_SETTINGS_LANGUAGE), _Label);
		// Languages are indices 0 to 4 of LocalizationManager.Language; the flag and the right
		// arrow step forward, the left arrow steps back, both wrap, and each step is applied at
		// once so labels change on the next draw.
		if (GUI.Button(new Rect(innerWidth * 60 / 100, innerHeight * 100 / 200, innerWidth * 21 / 100, innerWidth * 14 / 100), _optionsLanguagesFlags[_currentLanguage]))
		{
            MenuManager.Instance.ClicButton();
			_currentLanguage++;
			if(_currentLanguage > 4)
			{
				_currentLanguage = 0;
			}
			LocalizationManager.Instance.SetLanguage((LocalizationManager.Language)_currentLanguage);
		}
		
		if (GUI.Button(new Rect(innerWidth * 54 / 100, innerHeight * 115 / 200, innerWidth * 5 / 100, innerWidth * 5 / 100), string.Empty, _skin.GetStyle("LeftArrow")))
        {
            MenuManager.Instance.ClicButton();
			_currentLanguage--;
			if(_currentLanguage < 0)
			{
				_currentLanguage = 4;
			}
			LocalizationManager.Instance.SetLanguage((LocalizationManager.Language)_currentLanguage);
		}
		
		if (GUI.Button(new Rect(innerWidth * 81 / 100, innerHeight * 115 / 200, innerWidth * 5 / 100, innerWidth * 5 / 100), string.Empty, _skin.GetStyle("RightArrow")))
        {
            MenuManager.Instance.ClicButton();
			_currentLanguage++;
			if(_currentLanguage > 4)
			{
				_currentLanguage = 0;
			}
			LocalizationManager.Instance.SetLanguage((LocalizationManager.Language)_currentLanguage);
		}
	
		//toggles
		GUI.Label(new Rect(innerWidth * 10 / 100, innerHeight * 73 / 100, innerWidth * 30 / 100, innerWidth * 12 / 100), LocalizationManager.Instance.GetString(LocalizationID.LANG_SETTINGS_QUALITY), _Label);
		GUI.DrawTexture(new Rect(innerWidth * 66 / 100, innerHeight * 75 / 100, innerWidth * 8 / 100, innerWidth * 7 / 100),_skin.toggle.normal.background); 
        // High quality selects quality level 5 and low selects 1; the level is set only on the
        // call where the toggle changes.
        bool newQuality = GUI.Toggle(new Rect(innerWidth * 66 / 100, innerHeight * 75 / 100, innerWidth * 8 / 100, innerWidth * 7 / 100), _highQuality, string.Empty,_skin.toggle);
		if(newQuality!=_highQuality){
			MenuManager.Instance.ClicButton();
			if(newQuality == true){
				QualitySettings.SetQualityLevel(5);
			}else if (newQuality == false){
                QualitySettings.SetQualityLevel(1);
			}
			_highQuality = newQuality;
		}
        GUI.EndGroup();

        // OK button
        float size = Screen.height * 10 / 100;
        // Placed in screen coordinates after the group has ended, its top at 99% of the window
        // height (801 px at 1080).
        if (GUI.Button(new Rect(Screen.width * 1 / 2 - (size / 2), sizeY * 99 / 100, size, size), LocalizationManager.Instance.GetString(LocalizationID.LANG_POPUP_CONFIRM_OK), _HayButton))
        {
			MenuManager.Instance.ClicButton();
			// Must run before WriteSettings, which copies _realtime into RealTimeGame and makes
			// the two equal. It sets ResetTime only in game and only when real-time play is being
			// turned on.
			if(IsInGame && GameManager.Instance.RealTimeGame != _realtime && _realtime)
			{
				GameManager.Instance.CurrentPlayer.ResetTime = true;
			}
			
			// Applies the width and height loaded by ReadSettings with the fullscreen state
			// captured in Start.
			Screen.SetResolution(_screenWidth, _screenHeight, _fullscreen);
			WriteSettings();

            if (!IsInGame)
            {
                MenuManager.Instance.GoToMenu("MainMenu");
            }
            else
            {
                GameManager.Instance.IsPaused = false;
                GameManager.Instance.CurrentPlayer.gameObject.AddComponent<PauseMenu>();
                // Destroy(this) removes only this component; the GameObject it sits on remains.
                Destroy(this);
            }
        }

        GUI.skin = previousSkin;
    }
  
	/// <summary>
	/// Copies every local setting to GameManager and LocalizationManager, applies the music volume
	/// and cursor visibility, then persists everything through SaveManager.
	/// </summary>
	private void WriteSettings()
	{
		GameManager.Instance.MusicVolume = _musicVolume;
		GameManager.Instance.FxVolume = _fxVolume;
		GameManager.Instance.Fullscreen = _fullscreen;
		LocalizationManager.Instance.SetLanguage((LocalizationManager.Language)_currentLanguage);
		GameManager.Instance.ScreenWidth = _screenWidth;
		GameManager.Instance.ScreenHeight = _screenHeight;
		GameManager.Instance.RealTimeGame = _realtime;
		GameManager.Instance.HighQuality = _highQuality;
		GameManager.Instance.HardwareCursor = _hardwareCursor;
		
		// The same music object as the slider sets: "Music" in game, "MusicIntro" in the menus.
		AudioSource music = GameObject.Find(IsInGame ? "Music" : "MusicIntro").GetComponent<AudioSource>();
		music.volume = GameManager.Instance.MusicVolume;

        Screen.showCursor = _hardwareCursor;
		
		SaveManager.Instance.Save();
	}
	
	/// <summary>
	/// Mirror of WriteSettings: loads the same values into the local fields that OnGUI edits.
	/// </summary>
	private void ReadSettings()
	{
        _musicVolume = GameManager.Instance.MusicVolume;
		_fxVolume = GameManager.Instance.FxVolume;
		_fullscreen = GameManager.Instance.Fullscreen;		
		_currentLanguage = (int)LocalizationManager.Instance.CurrentLanguage;		
		_screenWidth = GameManager.Instance.ScreenWidth;
		_screenHeight = GameManager.Instance.ScreenHeight;
		_realtime = GameManager.Instance.RealTimeGame;		
		_highQuality = GameManager.Instance.HighQuality;
		_hardwareCursor = GameManager.Instance.HardwareCursor;
	}

    

    /// <summary>
    /// Only mouse-down events count; a press outside rect leaves the menu the same way the in-game
    /// OK button does, but without applying or saving the settings.
    /// </summary>
    private void _checkOutsideClick(Event e, Rect rect)
    {
        if (e.type == EventType.mouseDown)
        {
            if (!rect.Contains(e.mousePosition))
            {
                GameManager.Instance.IsPaused = false;
                GameManager.Instance.CurrentPlayer.gameObject.AddComponent<PauseMenu>();
                Destroy(this);
            }
        }
    }
}
