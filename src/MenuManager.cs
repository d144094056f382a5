/*
 * Creates menu screens, message windows and the tutorial window as components on new GameObjects,
 * through one lazily created instance. Callers get the window component back to configure further,
 * while the manager records flags such as MessageDisplayed. Tutorial messages go to one
 * TutorialWindow that is reused across calls. Button and purchase sounds are played through
 * whichever sound component the scene holds.
 */
using UnityEngine;

public class MenuManager {

	
	private static MenuManager _instance;
    public MenuAssets MenuAssets ;
    public BaseMenu CurrentMenu;
	public bool FirstMenu = true;
	public bool MessageDisplayed = false;
    public bool ObjectiveMessageDisplayed = false;
    public Music MusicManager;
    public bool IsplayingIntroTuto = false;
    public TutorialWindow CurrentTuto;

	/// <summary>
	/// MenuAssets is searched once, on first Instance access; if none exists then, it stays null.
	/// </summary>
	private MenuManager() 
    {
       MenuAssets = Object.FindObjectOfType(typeof (MenuAssets)) as MenuAssets;
	}

	public static MenuManager Instance
	{
		get
		{					
			if(_instance == null)
			{				
				_instance = new MenuManager();
			}
				return _instance;			
		}
		
	}    


    /// <summary>
    /// remove the old menu and put the new
    /// </summary>
    /// <param name="menuName"></param>
    public void GoToMenu(string menuName)
    {         
        // CurrentMenu must already be set. The new component is added by type name, and a name
        // that is not a BaseMenu leaves CurrentMenu null.
        Object.Destroy(CurrentMenu.gameObject);
        GameObject go = new GameObject();
        CurrentMenu = go.AddComponent(menuName) as BaseMenu;
    }   
    
    public MessageWindow OpenDialog(string text, bool TextEnter, bool YesNoButton, bool returnClick=true)
    {
        // Set before the window exists and not reset by this class.
        MessageDisplayed = true;
        GameObject go = new GameObject();
        MessageWindow m = go.AddComponent<MessageWindow>() ;
        m.TextToDisplay = text;
        m.TextToEnter = TextEnter;
        m.YesNoButtons = YesNoButton;
        m.Depth = 1;
        m.returnWhenClick = returnClick;
        return m;
    } 

    public ObjectifsWindow OpenObjectiveDialog(string text1,string text2, string text3, string text4, string text5, string text6, string text7, Texture texture, bool YesNoButton, bool bonusLogo, bool complete = false, int menuNumber = -1, int index = -1)
    {        
        MessageDisplayed = true;
        GameObject go = new GameObject();
        ObjectifsWindow m = go.AddComponent<ObjectifsWindow>();
        m.TextToDisplay1 = text1;
        m.TextToDisplay2 = text2;
        m.TextToDisplay3 = text3;
        m.TextToDisplay4 = text4;
        m.TextToDisplay5 = text5;
        m.TextToDisplay6 = text6;
        m.TextToDisplay7 = text7;
        m.YesNoButtons = YesNoButton;
        m.Depth = 1;
        m.logoBonus = bonusLogo;
        m.textureDisplay = texture;
        m.complete = complete;
        m.menuToOpen = menuNumber;
        m.index = index;
        
        // openMenu is false only when both are -1; e.g. menuNumber 3 with index -1 still makes it
        // true.
        if (menuNumber == -1 && index == -1)
            m.openMenu = false;
        else
            m.openMenu = true;

        return m;
    }

    public TutorialWindow OpenTutorialWindow(string text, float timeToWait=0, bool delegateClickedReturn = false, int animDisplay = 2, bool intro = false, bool isLady=true, bool playSound = true, bool stayInPauseWhenClose = false)
    {
            // While the intro tutorial plays, requests are dropped and null is returned.
            if (IsplayingIntroTuto)
            {
                return null;
            }
        // Restarts the didacticiel timer once it has passed the player's interval; CurrentPlayer
        // must already be registered.
        if (GameManager.Instance.CurrentPlayer.timerDidacticielDisplayMessage > GameManager.Instance.CurrentPlayer.intervallBetweenDidacticielMessage)
        {
            GameManager.Instance.CurrentPlayer.timerDidacticielDisplayMessage = 0;
        }
        
            // Reuses the cached window, else an existing object named TutoWindow, else creates
            // one, so only one tutorial window is kept.
            if (CurrentTuto == null)
            {
                if (GameObject.Find("TutoWindow") == null)
                {
                    GameObject go =  new GameObject();
                    go.gameObject.name = "TutoWindow";
                    CurrentTuto = go.AddComponent<TutorialWindow>() ;
                }
                else
                {
                    GameObject go =  GameObject.Find("TutoWindow");
                    CurrentTuto = go.GetComponent<TutorialWindow>();
                }
            }

        // The good-farm flag is cleared by any message that does not contain the localized text of
        // DidacticielMessage entry 8.
        if (GameManager.Instance.CurrentPlayer.LastMessageIsGoodFarm && !text.Contains(LocalizationManager.Instance.GetString(Datas.DidacticielMessage[8])))
        {
            GameManager.Instance.CurrentPlayer.LastMessageIsGoodFarm = false;
        }

        CurrentTuto.AddTuto(intro, text, isLady, playSound, animDisplay, delegateClickedReturn, stayInPauseWhenClose, timeToWait);

        return CurrentTuto;
    }

    /// <summary>
    /// Lance le son de clic de boutons
    /// </summary>
    public void ClicButton()
    {
        // Prefers SoundMenuManager and falls back to Music; with neither present, no sound plays.
        SoundMenuManager sound = Object.FindObjectOfType(typeof (SoundMenuManager)) as SoundMenuManager;
        if (sound)
        {
            sound.play2DimensionsSound((int)SoundMenuManager.FxSoundTwoDimensions.Clic);
        }
        else
        {
            Music music = Object.FindObjectOfType(typeof (Music)) as Music;
            if (music)
                music.play2DimensionsSound((int)Music.FxSoundTwoDimensions.Clic);
        }
    }

    /// <summary>
    /// Lance le son de l'achat pour l'argent du jeu
    /// </summary>
    public void BuySound()
    {
        // Uses only Music, so it is silent when the scene has none.
        Music music = Object.FindObjectOfType(typeof (Music)) as Music;
        if (music)
            music.play2DimensionsSound((int)Music.FxSoundTwoDimensions.Buy);
    }
}
