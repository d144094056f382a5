/*
 * Shows queued tutorial messages one at a time in an on-screen window with typed-out text and a
 * tutorial character, plus a pointing arrow and a skip button during the intro. AddTuto appends
 * Tuto entries, and element 0 of TutorialListToDisplay is the current one. Update waits out the
 * head's delay and checks through validMessageToDisplay that its condition still holds. It then
 * sets showTuto, and init pauses the game, sets the GameManager and MenuManager display flags and
 * starts TypeText. Clicks finish the typing or close the entry through endMessageDisplay, which
 * pops the head and destroys the object once the queue is empty. Intro entries instead step
 * through Datas.texts by textNumber, alternating shown text with WaitInteraction.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialWindow : MonoBehaviour {

    public delegate void ClickedHandler(bool click);
    /// <summary>
    /// Raised with true by endMessageDisplay for entries whose delegateClickedReturn is set, just
    /// before the entry leaves the queue.
    /// </summary>
    public event ClickedHandler Clicked;

    /// <summary>
    /// Element 0 is read without a count check in Update, OnGUI and the intro methods, so the list
    /// must hold at least one entry while this component runs.
    /// </summary>
    public List<Tuto> TutorialListToDisplay = new List<Tuto>();
    Tuto tempTuto;

    GUISkin _skin;
    Texture arrow;

    /// <summary>
    /// Index of the current intro step in Datas.texts. init resets it to 0, and clicks and
    /// NextIntroTuto advance it. DrawArrow and OnGUI pick the arrow target and the continue label
    /// by it.
    /// </summary>
    public int textNumber;
    /// <summary>
    /// Arrow rotation in degrees. It keeps its last value when no branch in DrawArrow sets it.
    /// </summary>
    private float angle = 180;
    private GameObject plane;
    /// <summary>
    /// Text shown so far. TypeText grows it letter by letter, and Update treats it being equal to
    /// the head text as typing finished.
    /// </summary>
    public string textToDisplay2 = string.Empty;
    public bool click;

    public struct Tuto
    {
        public bool isIntro;
        public string textToDisplay;
        public bool isLady;
        public bool playSound;
        public int animToDisplay;
        public bool delegateClickedReturn;
        public bool stayInPauseWhenClose;
        /// <summary>
        /// Seconds the entry waits at the head of the queue before it may show. A value of 0 makes
        /// it open right after the previous entry.
        /// </summary>
        public float timeToWaitToDisplay;

        public Tuto(bool intro, string textDisplay, bool lady, bool sound, int animDisplay, bool clickedReturn, bool stayInPause, float timeToWait)
        {
            isIntro = intro;
            textToDisplay = textDisplay;
            isLady = lady;
            playSound = sound;
            animToDisplay = animDisplay;
            delegateClickedReturn = clickedReturn;
            stayInPauseWhenClose = stayInPause;
            timeToWaitToDisplay = timeToWait;
        }
    }	

    /// <summary>
    /// Used as GUI.depth. init sets it to 0 for intro entries, which draws the window in front of
    /// GUI at higher depths.
    /// </summary>
    public int depth = 9;
    public float letterPause = 0.02f;
    private int numberAnimationToPlay = 3;
    /// <summary>
    /// Seconds the head entry has waited. endMessageDisplay resets it for the next entry.
    /// </summary>
    private float timer;
    public bool showTuto;
    public bool isInit;

    Music music;
    GUIStyle _didacticiel;
    GUIStyle _didacticielClic;
    /// <summary>
    /// Button index the arrow points at for each intro step: bottom bar slots for steps 2, 3, 6, 7,
    /// 12 and 16, and a top bar label for step 9. The value -1 marks steps that never read it. With
    /// 17 entries it covers steps 0 to 16.
    /// </summary>
    List<float> arrowPosition = new List<float>() {-1, -1, 0, 0, -1, -1, 1f, 1f, -1, 4, -1, -1, 4, -1, -1, -1, 3.0f};
    /// <summary>
    /// Cycles from 0 to 2 seconds in Update. OnGUI shows the continue hint only while it is below
    /// 1, so the hint blinks one second on and one second off.
    /// </summary>
    private float timerContinueText;

    /// <summary>
    /// While true, WaitInteraction keeps waiting and the window stays hidden. This class only ever
    /// sets it to true, so the step advances when other code clears it.
    /// </summary>
    public bool firstTutoActionWaiting;
	/// <summary>
	/// Arrow tip for steps that point at neither bar. NextIntroTuto resets it to (0,0), which keeps
	/// DrawArrow from drawing until it is set again.
	/// </summary>
	public Vector2 arrowScreenPosition = new Vector2(0, 0);

    void Start()
    {
        _skin = GameManager.Instance.CommonAssets.CommonMenuSkin;

        _didacticielClic = LocalizationManager.Instance.AdaptFont(_skin.GetStyle("DidacticielClic"), Screen.height/25);

        music = FindObjectOfType(typeof(Music)) as Music;
        // init acts only when showTuto is already true; otherwise Update opens the window later.
        init();
    }

    void Update()
    {
        timerContinueText = timerContinueText + Time.deltaTime;
        if (timerContinueText > 2)
        {
            timerContinueText = 0;
        }

        if (!MenuManager.Instance.IsplayingIntroTuto)
        {
            // The wait only counts up while no intro is playing.
            if (TutorialListToDisplay[0].timeToWaitToDisplay > timer)
            {
                timer += Time.deltaTime;
                if (TutorialListToDisplay.Count > 1)
                {
                    // Each time this scan meets an entry with no wait, the current head is moved
                    // to the back. The scan reads the list while it is being rotated, so a
                    // zero-wait entry can reach the front ahead of a delayed one.
                    for (int i = 0; i < TutorialListToDisplay.Count; i++)
                    {
                        if (TutorialListToDisplay[i].timeToWaitToDisplay == 0)
                        {
                            TutorialListToDisplay.Add(TutorialListToDisplay[0]);
                            TutorialListToDisplay.RemoveAt(0);
                        }
                    }
                }
            }
            else
            {
                // A due entry whose condition no longer holds is dropped at once. A valid one
                // waits until the game is unpaused, no other message is up and no intro action is
                // pending.
                if (validMessageToDisplay(TutorialListToDisplay[0]))
                {
                    if (!GameManager.Instance.IsPaused && !MenuManager.Instance.MessageDisplayed && !firstTutoActionWaiting)
                    {
                        showTuto = true;
                    }
                }
                else
                {
                    endMessageDisplay();
                }
            }
        }
        else
        {
            if (Input.GetMouseButtonUp(0))
            {
                // Input.mousePosition has its origin at the bottom left and GUI rects at the top
                // left, so y is flipped. switchTutoRect is set only in OnGUI, so it is zero-sized
                // and misses every click until the skip button has been drawn.
                if (switchTutoRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
                {
                    EndTutoIntro();
                }
            }
        }

        if (showTuto)
        {
            if (!isInit)
            {
                init();
            }

            //ADAPT QUANTITY OF ANIMATION ACCORDING TO TEXT SIZE
            if (TutorialListToDisplay[0].textToDisplay.Length > 150)
            {
                // Texts over 150 characters get 3 animations, texts of 101 to 150 get 2, and 100
                // or fewer get 1. A 120-character text gives 2.
                numberAnimationToPlay = 3;
            }
            else if (TutorialListToDisplay[0].textToDisplay.Length > 100)
            {
                numberAnimationToPlay = 2;
            }
            else
            {
                numberAnimationToPlay = 1;
            }
            
            //CONTINUE TO NEXT TUTO WITH CLICK
            if (Input.GetMouseButtonDown(0))
            {
                if (music)
                {
                    music.playDidacticielTic(false);
                }

                // A click while the text is still typing stops TypeText and shows the whole text.
                // Only a click on fully shown text moves on.
                if (textToDisplay2 != TutorialListToDisplay[0].textToDisplay)
                {
                    StopAllCoroutines();
                    textToDisplay2 = TutorialListToDisplay[0].textToDisplay;
                }
                else if (TutorialListToDisplay[0].isIntro)
                {
                    // These two intro messages stand alone: a click on them ends the intro instead
                    // of stepping through Datas.texts.
                    if (TutorialListToDisplay[0].textToDisplay == LocalizationManager.Instance.GetString(Datas.DidacticielMessage[16]) || 
                        TutorialListToDisplay[0].textToDisplay == LocalizationManager.Instance.GetString(Datas.DidacticielMessage[17]))
                    {
                        EndTutoIntro();
                    }
                    else
                    {
                        // Hiding and reshowing the character restarts it with animation 2 on every
                        // click.
                        GameManager.Instance.CurrentPlayer.ShowTutoCharacter(false, TutorialListToDisplay[0].isLady, 2, numberAnimationToPlay);
                        GameManager.Instance.CurrentPlayer.ShowTutoCharacter(true, TutorialListToDisplay[0].isLady, 2, numberAnimationToPlay);

                        if (textNumber < Datas.texts.Count)
                        {
                            // Steps 0 and 1 advance by click with typed text. From step 2 on, the
                            // click hides the window, unpauses the game and hands over to
                            // WaitInteraction for a player action.
                            if (textNumber > 1)
                            {
                                GameManager.Instance.CurrentPlayer.TutoPlan.SetActive(false);
                                GameManager.Instance.IsPaused = false;
                                GameManager.Instance.CurrentPlayer.ShowTutoCharacter(false, TutorialListToDisplay[0].isLady, 1, numberAnimationToPlay);
                                GameManager.Instance.DidacticielDisplay = false;
                                MenuManager.Instance.MessageDisplayed = false;
                                firstTutoActionWaiting = true;
                                showTuto = false;
                                StartCoroutine(WaitInteraction());
                            }
                            else
                            {
                                textNumber++;
                                tempTuto = TutorialListToDisplay[0];
                                tempTuto.textToDisplay = LocalizationManager.Instance.GetString(Datas.texts[textNumber]);
                                TutorialListToDisplay[0] = tempTuto;
                                textToDisplay2 = string.Empty;
                                if (music)
                                {
                                    music.playDidacticielTic(true);
                                }
                                StartCoroutine(TypeText());
                            }
                        }
                    }
                }
                else
                {
                    // A non-intro entry closes on any click once its text is fully shown.
                    endMessageDisplay();
                }                
            }
        }
    }

    void OnGUI()
    {
        GUI.depth = depth;

        if (MenuManager.Instance.IsplayingIntroTuto)
        {
            DrawArrow();
        }

		//WINDOW
        if (showTuto)
        {
            if (isInit)
            {
                // Sizes are fractions of half the screen height. At 1080 px this is 540, so the
                // text box starts at y 351 and is 378 high, and the continue hint sits at y 772.2
                // with height 54.
                float heigthWindow = Screen.height*50/100;
                
                Rect rectCdText = new Rect(Screen.width / 10, heigthWindow * 65 / 100, Screen.width / 2.1f, heigthWindow * 70 / 100);
                Rect rectClick = new Rect(Screen.width / 10, heigthWindow * 143 / 100, Screen.width / 2.1f, heigthWindow * 10 / 100);

                // The same text is drawn twice in one rect, first with the size-adapted style and
                // then with the skin's style over it. The continue hint follows the same pattern.
                GUI.Label(rectCdText, textToDisplay2, _didacticiel);

                // "CLICK TO CONTINUE"
                if (timerContinueText < 1)
                {
                    // In intro mode the two continue labels appear on different steps, and both
                    // appear on steps 0 and 1.
                    if (!MenuManager.Instance.IsplayingIntroTuto || (MenuManager.Instance.IsplayingIntroTuto && (textNumber < 2 || textNumber == 4 || textNumber == 10 || textNumber == 12 || textNumber == 14)))
                    {
                        GUI.Label(rectClick, LocalizationManager.Instance.GetString(LocalizationID.LANG_CLICK_TO_CONTINUE), _didacticielClic);
                    }
                }

                GUI.Label(rectCdText, textToDisplay2, _skin.GetStyle("Didacticiel"));

                // "CLICK TO CONTINUE"
                if (timerContinueText < 1)
                {
                    if (!MenuManager.Instance.IsplayingIntroTuto || (MenuManager.Instance.IsplayingIntroTuto && (textNumber < 2 || textNumber == 5 || textNumber == 11 || textNumber == 13 || textNumber == 15)))
                    {
                        GUI.Label(rectClick, LocalizationManager.Instance.GetString(LocalizationID.LANG_CLICK_TO_CONTINUE), _skin.GetStyle("DidacticielClic"));
                    }
                }

                if (MenuManager.Instance.IsplayingIntroTuto)
                {
                    // Recomputed every frame, so Update hit-tests clicks against the rect from the
                    // last drawn frame.
                    switchTutoRect = new Rect(Screen.width / 50, heigthWindow * 50 / 100, heigthWindow * 10 / 100, heigthWindow * 10 / 100);
                    GUI.DrawTexture(switchTutoRect, GameManager.Instance.CurrentPlayer.IngameAssets.SkipTuto);
                    // The shared skin style is changed only for this label. Alignment and text
                    // color are put back afterwards, but the font size set here stays on the
                    // style.
                    _skin.GetStyle("DidacticielClic").fontSize = ((int)heigthWindow / 17);
                    _skin.GetStyle("DidacticielClic").alignment = TextAnchor.MiddleLeft;
                    Color col = _skin.GetStyle("DidacticielClic").normal.textColor;
                    _skin.GetStyle("DidacticielClic").normal.textColor = Color.black;
                    Rect rectClick2 = new Rect(switchTutoRect.x + heigthWindow * 10 / 100, switchTutoRect.y, Screen.width/2, switchTutoRect.height);
                    GUI.Label(rectClick2, LocalizationManager.Instance.GetString(LocalizationID.LANG_SKIPTUTO), _skin.GetStyle("DidacticielClic"));                    
                    _skin.GetStyle("DidacticielClic").alignment = TextAnchor.MiddleCenter;
                    _skin.GetStyle("DidacticielClic").normal.textColor = col;
                }
            }
        }
    }

    IEnumerator TypeText()
    {
        // Types one character every letterPause seconds, so at 0.02 s a 150-character text takes
        // about 3 s. ToCharArray copies the text when the coroutine starts, so later edits to the
        // head entry do not change what is typed.
        foreach (char letter in TutorialListToDisplay[0].textToDisplay.ToCharArray())
        {
            textToDisplay2 += letter;
            yield return new WaitForSeconds(letterPause);
        }
        if (music)
        {
            music.playDidacticielTic(false);
        }
    }

    /// <summary>
    /// Entries show in the order they were added, subject to their waits and to
    /// validMessageToDisplay.
    /// </summary>
    public void AddTuto(bool intro, string textDisplay, bool lady, bool sound, int animDisplay, bool clickedReturn, bool stayInPauseWhenClose, float timeToWait)
    {
        TutorialListToDisplay.Add(new Tuto(intro, textDisplay, lady, sound, animDisplay, clickedReturn, stayInPauseWhenClose, timeToWait));
    }

    //INIT
    public void init()
    {
        // Does nothing unless showTuto is set, so callers set it first.
        if (showTuto)
        {
            if (TutorialListToDisplay[0].isIntro == true)
            {
                // Font size is a share of half the screen height, using integer math. At 1080 px,
                // 540 / 14 gives 38 px, and non-intro texts of 300 characters or more use 540 / 16
                // = 33 px.
                _didacticiel = LocalizationManager.Instance.AdaptFont(_skin.GetStyle("Didacticiel"), (Screen.height * 50 / 100 * 1) / 14);
            }
            else
            {
                if (TutorialListToDisplay[0].textToDisplay.Length >= 300)
                {
                    _didacticiel = LocalizationManager.Instance.AdaptFont(_skin.GetStyle("Didacticiel"), (Screen.height * 50 / 100 * 1) / 16);
                }
                else
                {
                    _didacticiel = LocalizationManager.Instance.AdaptFont(_skin.GetStyle("Didacticiel"), (Screen.height * 50 / 100 * 1) / 14);
                }
            }

            GameManager.Instance.IsPaused = true;
					
			if(GameManager.Instance.CurrentPlayer.BottomBar != null) GameManager.Instance.CurrentPlayer.BottomBar.CloseCurrentMenu();

            GameManager.Instance.DidacticielDisplay = true;
            MenuManager.Instance.MessageDisplayed = true;

            isInit = true;

            // When the entry asks for the lady and the player's DidacticielMessagesDisplayed[28]
            // is non-zero, Random.Range(0, 2) returns 0 or 1, so the character is switched half of
            // the time.
            if(TutorialListToDisplay[0].isLady && GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[28] != 0)
            {
                if(Random.Range(0, 2) == 0)
                {
                    tempTuto = TutorialListToDisplay[0];
                    tempTuto.isLady = false;
                    TutorialListToDisplay[0] = tempTuto;
                }
            }

            CommonAssets common = GameManager.Instance.CommonAssets;
            _skin = common.CommonMenuSkin;
            arrow = GameManager.Instance.CurrentPlayer.IngameAssets.RedArrow;

            //ADAPT QUANTITY OF ANIMATION ACCORDING TO TEXT SIZE
            if (TutorialListToDisplay[0].textToDisplay.Length > 150)
            {
                numberAnimationToPlay = 3;
            }
            else if (TutorialListToDisplay[0].textToDisplay.Length > 100)
            {
                numberAnimationToPlay = 2;
            }
            else
            {
                numberAnimationToPlay = 1;
            }

            GameManager.Instance.CurrentPlayer.ShowTutoCharacter(true, TutorialListToDisplay[0].isLady, TutorialListToDisplay[0].animToDisplay, numberAnimationToPlay);

            // Every opened message restarts the intro step count at 0.
            textNumber = 0;
            GameObject camera = GameManager.Instance.CurrentPlayer.TutoCamera.gameObject;
            
            //Place Plan
            GameManager.Instance.CurrentPlayer.TutoPlan.SetActive(true);
            // The plan is placed 5 units along the tutorial camera's forward axis. The look
            // rotation from camera to plan therefore has the camera's heading, and its pitch
            // becomes -pitch - 90 on x.
            GameManager.Instance.CurrentPlayer.TutoPlan.gameObject.transform.position = camera.transform.position;
            GameManager.Instance.CurrentPlayer.TutoPlan.gameObject.transform.position = GameManager.Instance.CurrentPlayer.TutoPlan.gameObject.transform.position + camera.transform.forward * 5;
            Vector3 angles = Quaternion.LookRotation(GameManager.Instance.CurrentPlayer.TutoPlan.gameObject.transform.position - camera.transform.position).eulerAngles;
            angles.x = -angles.x - 90;
            GameManager.Instance.CurrentPlayer.TutoPlan.gameObject.transform.rotation = Quaternion.Euler(angles);

            //INIT INTRO
            if (TutorialListToDisplay[0].isIntro == true)
            {
                MenuManager.Instance.IsplayingIntroTuto = true;
                // Intro entries other than the two standalone messages have their text replaced by
                // the first intro text, Datas.texts[0].
                if (TutorialListToDisplay[0].textToDisplay != LocalizationManager.Instance.GetString(Datas.DidacticielMessage[16]) && 
                    TutorialListToDisplay[0].textToDisplay != LocalizationManager.Instance.GetString(Datas.DidacticielMessage[17]))
                {
                    tempTuto = TutorialListToDisplay[0];
                    tempTuto.textToDisplay = LocalizationManager.Instance.GetString(Datas.texts[0]);
                    TutorialListToDisplay[0] = tempTuto;
                }                
            }

            // The two standalone messages appear in full at once. Any other text is typed out from
            // empty by TypeText.
            if (TutorialListToDisplay[0].textToDisplay == LocalizationManager.Instance.GetString(Datas.DidacticielMessage[16]) || 
                TutorialListToDisplay[0].textToDisplay == LocalizationManager.Instance.GetString(Datas.DidacticielMessage[17]))
            {
                textToDisplay2 = TutorialListToDisplay[0].textToDisplay;
            }
            else
            {
                textToDisplay2 = string.Empty;
                StartCoroutine(TypeText());
            }

            if (TutorialListToDisplay[0].isIntro == true)
            {
                depth = 0;
            }
            if (music)
            {
                if (TutorialListToDisplay[0].playSound)
                {
                    music.playDidacticielSound(TutorialListToDisplay[0].isLady, TutorialListToDisplay[0].animToDisplay);
                }
                // The tic sound started here is stopped by TypeText when typing ends, or by the
                // click and close paths.
                music.playDidacticielTic(true);
            }
        }

    }

    void endMessageDisplay()
    {
        if (music)
        {
            music.playDidacticielTic(false);
        }

        //HIDE PLAN
        GameManager.Instance.CurrentPlayer.TutoPlan.SetActive(false);

        //HIDE CHARACTER
        GameManager.Instance.CurrentPlayer.ShowTutoCharacter(false, TutorialListToDisplay[0].isLady, TutorialListToDisplay[0].animToDisplay, numberAnimationToPlay);

        // Display flags are cleared, and the game may unpause, only when no entry follows at once.
        // If the next entry has zero wait, the flags stay set and it opens right after without
        // lifting the pause.
        if(TutorialListToDisplay.Count == 1 || (TutorialListToDisplay.Count >= 2 && TutorialListToDisplay[1].timeToWaitToDisplay > 0.0f))
        {
            GameManager.Instance.DidacticielDisplay = false;
            MenuManager.Instance.MessageDisplayed = false;
            if (!TutorialListToDisplay[0].stayInPauseWhenClose)
            {
                GameManager.Instance.IsPaused = false;
            }
        }
		
        // Invoking method when clicking the OK button to do some functionnalities after
        if (TutorialListToDisplay[0].delegateClickedReturn)
        {
            Clicked(true);
        }

        // The head is removed only after Clicked runs, so handlers still see the closing entry at
        // element 0.
        TutorialListToDisplay.RemoveAt(0);
        if (TutorialListToDisplay.Count == 0)
        {
            if (MenuManager.Instance.IsplayingIntroTuto)
            {
                MenuManager.Instance.IsplayingIntroTuto = false;
            }
            GameManager.Instance.CurrentPlayer.timerDidacticielDisplayMessage = 0;
            // An empty queue destroys the whole GameObject, not just this component.
            Destroy(this.gameObject);
        }
        else
        {
            GameManager.Instance.CurrentPlayer.timerDidacticielDisplayMessage = 0;
            timer = 0;
            showTuto = false;
            isInit = false;
            // A zero-wait next entry opens at once through init. Otherwise init does nothing and
            // Update waits out its delay.
            if (TutorialListToDisplay[0].timeToWaitToDisplay == 0)
            {
                showTuto = true;
            }
            init();
        }
    }

    IEnumerator WaitInteraction()
    {
        // Steps 13 and 15 open the market menu before waiting.
        if (textNumber == 13 || textNumber == 15)
        {
            GameManager.Instance.CurrentPlayer.BottomBar.OpenMenu((int)BOTTOMMENU.MARKET, 0, false);
        }

        // This local timer shadows the field and only measures the 30-second limit. Past it,
        // textNumber becomes 20 and the intro ends.
        float timer = 0;
        while (firstTutoActionWaiting)
        {
            timer = timer + Time.deltaTime;
            if (timer > 30)
            {
                textNumber = 20;
                EndTutoIntro();
            }
            yield return new WaitForEndOfFrame();
        }
        // Reached once firstTutoActionWaiting is cleared.
        NextIntroTuto();
    }

    void NextIntroTuto()
    {
        textNumber++;
        if (textNumber < Datas.texts.Count)
        {
            if (textNumber == 3)
            {
                GameManager.Instance.CurrentPlayer.BottomBar.isTutorialIntro = true;
                GameManager.Instance.CurrentPlayer.BottomBar.currentButtonClicked = (int)BOTTOMMENU.FARM;
            }
            else if (textNumber == 7)
            {
                GameManager.Instance.CurrentPlayer.BottomBar.isTutorialIntro = true;
                GameManager.Instance.CurrentPlayer.BottomBar.currentButtonClicked = (int)BOTTOMMENU.MARKET;
            }
			

            // These steps show no text and chain a second wait. After the step 3 text, for
            // example, two player actions are needed before step 5 appears.
            if (textNumber == 4 || textNumber == 8 || textNumber == 10 || textNumber == 14)
            {
                firstTutoActionWaiting = true;
                StartCoroutine(WaitInteraction());
                return;
            }
			else if (textNumber == 11)
			{
				GameManager.Instance.TimeMultiplicator = 1;
			}
			
            // For steps whose arrow reads arrowScreenPosition, this hides the arrow until a new
            // target is set.
            arrowScreenPosition = new Vector2(0, 0);

            GameManager.Instance.CurrentPlayer.TutoPlan.SetActive(true);
            GameManager.Instance.IsPaused = true;
            GameManager.Instance.CurrentPlayer.ShowTutoCharacter(true, TutorialListToDisplay[0].isLady, 1, numberAnimationToPlay);
            GameManager.Instance.DidacticielDisplay = true;
            MenuManager.Instance.MessageDisplayed = true;          
            tempTuto = TutorialListToDisplay[0];
            tempTuto.textToDisplay = LocalizationManager.Instance.GetString(Datas.texts[textNumber]);
            TutorialListToDisplay[0] = tempTuto;
            // Steps reached here appear in full at once, without TypeText.
            textToDisplay2 = tempTuto.textToDisplay;
            showTuto = true;
        }
        else
        {
            EndTutoIntro();
        }       
    }

    void EndTutoIntro()
    {
        GameManager.Instance.CurrentPlayer.TutoPlan.SetActive(false);
        GameManager.Instance.IsPaused = false;
        GameManager.Instance.CurrentPlayer.ShowTutoCharacter(false, TutorialListToDisplay[0].isLady, 1, numberAnimationToPlay);
        GameManager.Instance.DidacticielDisplay = false;
        MenuManager.Instance.MessageDisplayed = false;
        MenuManager.Instance.IsplayingIntroTuto = false;
        if (music)
        {
            music.playDidacticielTic(false);
        }

        // The run-out path from NextIntroTuto arrives with textNumber equal to the count and opens
        // the farm menu. The 30-second timeout sets textNumber to 20, which matches only if there
        // are 20 texts.
        if(textNumber == Datas.texts.Count)
        {
            GameManager.Instance.CurrentPlayer.BottomBar.OpenMenu((int)BOTTOMMENU.FARM, 0, true);
        }

        Destroy(this.gameObject);
    }

    public Rect switchTutoRect = new Rect(0, 0, 0, 0);

    void DrawArrow()
    {
        if (TutorialListToDisplay[0].isIntro && GameManager.Instance.CurrentPlayer)
        {
            // The arrow is a square 17% of the screen height, which is 183 px at 1080 px.
            int height = (Screen.height * 17) / 100;
            int width = height;
            float x = 0;
            float y = 0;

			if(textNumber == 2 || textNumber == 3 || textNumber == 6 || textNumber == 7 || textNumber == 12 || textNumber == 16)
			{
                BottomBar bottom = GameManager.Instance.CurrentPlayer.BottomBar;
				// For step 6, arrowPosition gives 1, so x is the first button's x plus one button
				// spacing, plus 7% of the screen height, plus a third of the arrow width.
				x = bottom.FirstButtonX + bottom.ButtonHorizontalSpace*arrowPosition[textNumber] + Screen.height*0.07f + width/3; 
				y = bottom.FirstButtonY + height/2;
				
				if(textNumber == 3 || textNumber ==7)
				{
					// Steps 3 and 7 move the tip a third of the arrow further right and up to
					// FirstButtonY.
					x = x + height/3;
					y = bottom.FirstButtonY;
				}
				
				angle = 270;
			}
            else if (textNumber == 9)
            {
                TopBar top = GameManager.Instance.CurrentPlayer.TopBar;
                x = top.FirstButtonX + top.LabelWidth * arrowPosition[textNumber];
                y = top.topTopBar/2 + top.LabelHeight + height;
                angle = 0;
            }
            else if (textNumber == 4 || textNumber == 5 || textNumber == 8)
            {
                if (!GameManager.Instance.CurrentPlayer.BottomBar.IsAMenuOpen())
                {
                    if (!showTuto)
                    {
                        angle = 270;

                        // WorldToScreenPoint has its origin at the bottom left, so y is flipped
                        // for GUI. A z of zero or less means the first animal is behind the
                        // camera; x then stays 0 and no arrow is drawn.
                        Vector3 animalPos = Camera.main.WorldToScreenPoint(AnimalManager.Instance.animals[0].gameObject.transform.position);
                        if(animalPos.z > 0)
                        {
                            x = animalPos.x + width / 2;
                            y = Screen.height - (animalPos.y) - height/4;
                        }                        
                    }
                }
                else if (textNumber > 1)
                {
                    x = arrowScreenPosition.x;
                    y = arrowScreenPosition.y;
                    angle = 90;
                }
            }
			else if(textNumber > 1)
			{
                x = arrowScreenPosition.x;
                y = arrowScreenPosition.y;
                angle = 90;
			}

            // The two standalone intro messages override any step-based target and point at bottom
            // bar slots 2 and 3.
            if (TutorialListToDisplay[0].textToDisplay == LocalizationManager.Instance.GetString(Datas.DidacticielMessage[16]))
            {
                BottomBar bottom = GameManager.Instance.CurrentPlayer.BottomBar;
                x = bottom.FirstButtonX + bottom.ButtonHorizontalSpace * 2 + Screen.height * 0.07f + width / 3;
                y = bottom.FirstButtonY + height / 2;
                angle = 270;
            }
            else if (TutorialListToDisplay[0].textToDisplay == LocalizationManager.Instance.GetString(Datas.DidacticielMessage[17]))
            {
                BottomBar bottom = GameManager.Instance.CurrentPlayer.BottomBar;
                x = bottom.FirstButtonX + bottom.ButtonHorizontalSpace * 3 + Screen.height * 0.07f + width / 3;
                y = bottom.FirstButtonY + height / 2;
                angle = 270;
            }

            // A zero x or y means no target, so nothing is drawn; a real target at exactly 0 is
            // skipped the same way.
            if (x != 0 && y != 0)
            {
                Rect rectArrow = new Rect(x, y - height, width, height);
                Matrix4x4 matrix4x4 = GUI.matrix;
                // The rotation pivots on the middle of the arrow's left edge. GUI.matrix is saved
                // and restored so the rotation does not reach later GUI drawing.
                GUIUtility.RotateAroundPivot(angle, new Vector2(x, y - height/2));
                GUI.DrawTexture(rectArrow, arrow);
                GUI.matrix = matrix4x4;
            }
        }
    }

    bool validMessageToDisplay(Tuto tutoToCheck)
    {
        // Entries tied to an animal state stay valid only while at least one animal still shows
        // it. Matching is by exact localized text, and any other text is always valid.
        bool res = true;
        //NO SICK ANIMALS
        if (tutoToCheck.textToDisplay == LocalizationManager.Instance.GetString(Datas.DidacticielMessage[31])) 
        {
            bool enableDisplay = false;
            // With no animals the loop finds nothing and the entry is dropped.
            for (int i = 0; i < AnimalManager.Instance.animals.Count; i++)
            {
                if (AnimalManager.Instance.animals[i].sickness != Animal.Sickness.Healthy)
                {
                    enableDisplay = true;
                }
            }
            if (!enableDisplay)
            {
                res = false;
            }
        }
        //MORALE TOO LOW
        else if (tutoToCheck.textToDisplay == LocalizationManager.Instance.GetString(Datas.SpecialExpressionMessage[4]) + " " + LocalizationManager.Instance.GetString(Datas.DidacticielMessage[1])
            || tutoToCheck.textToDisplay == LocalizationManager.Instance.GetString(Datas.SpecialExpressionMessage[3]) + " " + LocalizationManager.Instance.GetString(Datas.DidacticielMessage[1]))
        {
            bool enableDisplay = false;
            for (int i = 0; i < AnimalManager.Instance.animals.Count; i++)
            {
                // 20 is the threshold here, and also for food and cleanliness below.
                if (AnimalManager.Instance.animals[i].happiness < 20)
                {
                    enableDisplay = true;
                }
            }
            if (!enableDisplay)
            {
                res = false;
            }
        }
        //FOOD TOO LOW
        else if (tutoToCheck.textToDisplay == LocalizationManager.Instance.GetString(Datas.SpecialExpressionMessage[4]) + " " + LocalizationManager.Instance.GetString(Datas.DidacticielMessage[0])
            || tutoToCheck.textToDisplay == LocalizationManager.Instance.GetString(Datas.SpecialExpressionMessage[3]) + " " + LocalizationManager.Instance.GetString(Datas.DidacticielMessage[0]))
        {
            bool enableDisplay = false;
            for (int i = 0; i < AnimalManager.Instance.animals.Count; i++)
            {
                if (AnimalManager.Instance.animals[i].food < 20)
                {
                    enableDisplay = true;
                }
            }
            if (!enableDisplay)
            {
                res = false;
            }
        }
        //CLEAN TOO LOW
        else if (tutoToCheck.textToDisplay == LocalizationManager.Instance.GetString(Datas.SpecialExpressionMessage[4]) + " " + LocalizationManager.Instance.GetString(Datas.DidacticielMessage[14])
            || tutoToCheck.textToDisplay == LocalizationManager.Instance.GetString(Datas.SpecialExpressionMessage[3]) + " " + LocalizationManager.Instance.GetString(Datas.DidacticielMessage[14]))
        {
            bool enableDisplay = false;
            for (int i = 0; i < AnimalManager.Instance.animals.Count; i++)
            {
                if (AnimalManager.Instance.animals[i].clean < 20)
                {
                    enableDisplay = true;
                }
            }
            if (!enableDisplay)
            {
                res = false;
            }
        }

        return res;
    }
}
