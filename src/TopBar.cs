/*
 * Draws the in-game top bar with Unity's immediate-mode GUI: a money counter, an XP gauge, a gauge
 * of average animal mood with a blinking warning, and a time panel with speed buttons around a
 * central clock. Update advances the animation state that OnGUI reads: a half-second coin effect
 * started by CoinsFx, a displayed money value that counts toward the player's real money, and a
 * warning blink timer. OnGUI recomputes every size from the screen each call, shrinks them on
 * narrow screens, and publishes LabelHeight, LabelWidth, topTopBar and FirstButtonX. Clicking the
 * XP or mood panel pauses the game and adds a statistics menu component to this object. Start must
 * run first, because it caches the player, textures, skins and label style that the other methods
 * use.
 */
using UnityEngine;
using System.Linq;

public class TopBar : MonoBehaviour
{
    private Player _currentPlayer;

    private Texture _timeLapse;
    private Texture _clock;
    private Texture _iconMoneyBag;
    private Texture _iconMoodHappy;
    private Texture _iconMoodNeutral;
    private Texture _iconMoodSad;
    private Texture _iconSablier;

    private Texture _topBarJaugeEmpty;
    private Texture _topBarJaugeFull;

    private Texture _topBarIconBack;
    private Texture _topBarIconStar;
    private Texture _topBarIconWarning;
    /// <summary>
    /// Length in seconds of one warning blink cycle; the timer wraps back to 0 once it passes this
    /// value.
    /// </summary>
    private float _warningBlinkDuration = 1.0f;
    private float _warningBlinkTimer = 0.0f;

    private GUISkin _skin;
    private GUISkin _commonSkin;
    private GUIStyle _labelStyle;

    private IngameAssets ingameAssets;

    public int LabelHeight;
    public int LabelWidth;
    public int topTopBar;
    public int FirstButtonX;

    #region Money Effects
    /// <summary>
    /// True while a coin animation runs; CoinsFx sets it, and Update clears it once _moneyTime
    /// reaches _timeMoneyTotal.
    /// </summary>
    private bool _coinsFx = false;
    private bool _looseCoins;
    /// <summary>
    /// Screen point, with a top-left origin, that gained coins fly from. Vector2.zero means "not
    /// captured yet".
    /// </summary>
    private Vector2 _buttonPosition = Vector2.zero;
    private float _moneyTime;
    /// <summary>
    /// Total duration of the coin effect in seconds. The 0.2, 0.5, 0.7 and 0.8 fractions used in
    /// OnGUI are fractions of this value.
    /// </summary>
    private float _timeMoneyTotal = 0.5f;

    /// <summary>
    /// Number of extra coins drawn beside the central one: 0, 1 or 2, chosen by CoinsFx from the
    /// size of the change.
    /// </summary>
    private int _bigLost;

    /// <summary>
    /// Money value the count started from. Only the step size is derived from it, so the step stays
    /// fixed for the whole count.
    /// </summary>
    public int _changeMoneyToDisplayStart;
    /// <summary>
    /// Money value currently shown in the counter, moved toward the player's currentMoney a step
    /// per frame in Update.
    /// </summary>
    public int _changeMoneyToDisplay;
    /// <summary>
    /// Count direction (+1, -1 or 0). This class only ever sets it to 0, so the ±1 value must be
    /// written from outside before a count can move.
    /// </summary>
    public int _changeMoneyToDisplaySign;
    #endregion

    void Start()
    {
        _currentPlayer = GameManager.Instance.CurrentPlayer;
        ingameAssets = GameManager.Instance.CurrentPlayer.IngameAssets;

        _timeLapse = ingameAssets.TimeLapse;
        _clock = ingameAssets.Clock;
        _iconMoneyBag = ingameAssets.IconMoneyBag;
        _iconMoodHappy = ingameAssets.IconMoodHappy;
        _iconMoodNeutral = ingameAssets.IconMoodNeutral;
        _iconMoodSad = ingameAssets.IconMoodSad;
        _iconSablier = ingameAssets.IconSablier;

        _topBarJaugeEmpty = ingameAssets.TopBarJaugeEmpty[0];
        _topBarJaugeFull = ingameAssets.TopBarJaugeFull[0];
        _topBarIconBack = ingameAssets.TopBarIconBack[0];
        _topBarIconStar = ingameAssets.IconStar;
        _topBarIconWarning = ingameAssets.IconWarning;

        _skin = ingameAssets.TopBarSkin;

        CommonAssets commonAssets = GameManager.Instance.CommonAssets;
        _commonSkin = commonAssets.CommonMenuSkin;

        // Label font size follows screen height: for example, 1080 / 30 gives 36.
        _labelStyle = LocalizationManager.Instance.AdaptFont(_skin.label, Screen.height / 30);
        // Starting at the real value means no count-up plays when the scene opens.
        _changeMoneyToDisplay = _currentPlayer.currentMoney;
    }


    void Update()
    {
        if (_coinsFx)
        {
            // Input.mousePosition has a bottom-left origin while GUI uses top-left, so height
            // minus y flips it. The position is taken once per effect, on its first frame.
            if (_buttonPosition == Vector2.zero)
            {
                _buttonPosition = new Vector2(Input.mousePosition.x, Mathf.Abs(Input.mousePosition.y - Screen.height));
            }

            // Timer runs up to 0.5 s, then everything resets, including _buttonPosition so the
            // next effect captures a new click point.
            if (_moneyTime < _timeMoneyTotal)
            {
                _moneyTime += Time.deltaTime;
            }
            else
            {
                _coinsFx = false;
                _moneyTime = 0;
                _buttonPosition = Vector2.zero;
            }

        }

        // Counts the displayed money toward the real value instead of jumping straight to it.
        if(_changeMoneyToDisplay != _currentPlayer.currentMoney)
        {
            // The step is 1% of the total change, never below 1, and the int cast drops the
            // fraction. Example: start 1000, target 1570 gives 5.7, so it moves 5 per frame; a
            // change of 40 gives 0.4, so it moves 1.
            float differenceMagnitude = Mathf.Max(1, Mathf.Abs(_changeMoneyToDisplayStart - _currentPlayer.currentMoney) * 0.01f);
            _changeMoneyToDisplay += (int)differenceMagnitude * _changeMoneyToDisplaySign;

            // Snaps to the target on overshoot, so the last step never passes the real value.
            if((_changeMoneyToDisplaySign == -1 && _changeMoneyToDisplay < _currentPlayer.currentMoney)
                ||
               (_changeMoneyToDisplaySign == 1 && _changeMoneyToDisplay > _currentPlayer.currentMoney))
            {
                _changeMoneyToDisplay = _currentPlayer.currentMoney;
            }
        }
        else
        {
            // Once the target is reached, the direction is cleared and the value resynced.
            _changeMoneyToDisplaySign = 0;
            _changeMoneyToDisplay = GameManager.Instance.CurrentPlayer.currentMoney;
        }

        // While a warning is active the timer saws from 0 to _warningBlinkDuration; otherwise it
        // is held at 0.
        if (AnimalManager.Instance.displayWarning)
        {
            _warningBlinkTimer += Time.deltaTime;
            if (_warningBlinkTimer > _warningBlinkDuration)
            {
                _warningBlinkTimer = 0.0f;
            }
        }
        else
        {
            _warningBlinkTimer = 0.0f;
        }
    }

    /// <summary>
    /// Immediate-mode drawing, run one or more times per frame. Each panel is a GUI group, so
    /// coordinates inside are relative to the panel's top-left corner.
    /// </summary>
    void OnGUI()
    {   
        // A lower depth draws on top of other OnGUI scripts; 1 places this bar under anything
        // drawn with depth 0.
        GUI.depth = 1;
        int menuButtonsSquareSize = Screen.height / 6;
        float currentValue = _currentPlayer.currentHour;
        // Converts the hour into the fraction the clock strip is scrolled by; for example, hour 12
        // gives 0.473.
        currentValue = currentValue / 25.38f;


        //--------------- TOP BAR ---------------//
        topTopBar = Screen.height / 30;
        LabelHeight = Screen.height / 10;
        // Keeps the 418:126 aspect of the label background. At 1080 px height: LabelHeight 108,
        // LabelWidth 358, menu square 180, icons 120.
        LabelWidth = LabelHeight * 418 / 126;

        int iconSize = Screen.height / 9;

        GUI.skin = _skin;

        // If the two left panels plus half the clock exceed 95% of half the width, every size
        // shrinks by one ratio. At 1440x1080: 806 > 684, ratio ≈ 0.849, LabelWidth becomes 303.
        if (LabelWidth * 2 + menuButtonsSquareSize / 2 > 0.95f*Screen.width / 2)
        {
            float ratio = 0.95f*Screen.width / 2 / (LabelWidth * 2f + menuButtonsSquareSize / 2f);
            menuButtonsSquareSize = (int)(menuButtonsSquareSize * ratio);
            LabelHeight = (int)(LabelHeight * ratio);
            LabelWidth = (int)(LabelWidth * ratio);
            iconSize = (int)(iconSize * ratio);
        }


        // Left edge of the coin panel's label area, exposed so other scripts can align with the
        // bar.
        FirstButtonX = Screen.width / 2 - LabelWidth * 2 - menuButtonsSquareSize / 2;

        int _xpIconsize = iconSize * 126 / 136;
        int currentXPHeight = LabelHeight / 2;
        int currentXPWidth = LabelWidth - _xpIconsize;

        #region Coins
        // Coin panel, placed left of the XP panel. Its extra left space of LabelHeight is where
        // the money bag icon sits, overlapping the label back.
        GUI.BeginGroup(new Rect(Screen.width / 2 - LabelWidth * 2 - menuButtonsSquareSize / 2 - LabelHeight * 110 / 100, Screen.height / 30, LabelWidth + LabelHeight, LabelHeight * 1.2f));

        GUI.DrawTexture(new Rect(LabelHeight, 0, LabelWidth, LabelHeight), _topBarIconBack);

        // The bag pulses with a 0.2 ping-pong only while coins touch it: during the first 70% of a
        // loss, or after the first 50% of a gain, when the coins arrive.
        if (_coinsFx)
        {
            float pingPongValue = Mathf.PingPong(_moneyTime, 0.2f);

            if (_looseCoins)
            {
                if (_moneyTime < _timeMoneyTotal * 0.7f)
                {
                    GUI.DrawTexture(new Rect(LabelHeight * (0.8f - pingPongValue / 2), 0, LabelHeight * (0.8f + pingPongValue / 2), LabelHeight * (1.0f + pingPongValue)), _iconMoneyBag);
                }
                else
                {
                    GUI.DrawTexture(new Rect(LabelHeight * 8 / 10, 0, LabelHeight * 0.8f, LabelHeight), _iconMoneyBag);
                }
            }
            else
            {
                if (_moneyTime > _timeMoneyTotal * 0.5f)
                {
                    GUI.DrawTexture(new Rect(LabelHeight * (0.8f - pingPongValue / 2), 0, LabelHeight * (0.8f + pingPongValue / 2), LabelHeight * (1.0f + pingPongValue)), _iconMoneyBag);
                }
                else
                {
                    GUI.DrawTexture(new Rect(LabelHeight * 8 / 10, 0, LabelHeight * 0.8f, LabelHeight), _iconMoneyBag);
                }
            }
        }
        else
        {
            GUI.DrawTexture(new Rect(LabelHeight * 8 / 10, 0, LabelHeight * 0.8f, LabelHeight), _iconMoneyBag);
        }

        GUI.Label(new Rect(LabelHeight, 0, LabelWidth, LabelHeight), _changeMoneyToDisplay.ToString());

        GUI.EndGroup();

        // The flying coins are drawn after EndGroup, so they use screen coordinates and are not
        // clipped to the panel.
        if (_coinsFx)
        {
            float coinSize = Screen.height / 14;
            // Screen position of the money bag: the group's x plus the bag's local offset of
            // LabelHeight*0.8.
            Vector2 initialTextPosition = new Vector2(Screen.width / 2 - LabelWidth * 2 - menuButtonsSquareSize / 2 - LabelHeight * 110 / 100 + LabelHeight * 8 / 10, Screen.height / 30);

            Vector2 endValue = new Vector2();
            // The factor 2 makes the rotation and the Lerp calls below reach their end at 0.5 s,
            // the full effect length.
            float rotateValue = Mathf.Lerp(0, 180, _moneyTime * 2);

            if (_looseCoins)
            {
                Vector2 endTextPosition = new Vector2(initialTextPosition.x, Screen.height / 3);
                // Lost coins fall from the bag down to a third of the screen height.
                endValue = Vector2.Lerp(initialTextPosition, endTextPosition, _moneyTime * 2);
            }
            else
            {
                // Gained coins travel from the clicked point to the bag.
                endValue = Vector2.Lerp(_buttonPosition, initialTextPosition, _moneyTime * 2);
            }

            Color color = GUI.color;

            // Alpha fades in over the first 20% (0.1 s) and out over the last 20%, then GUI.color
            // is restored at the end.
            if (_moneyTime < _timeMoneyTotal * 0.2f)
            {
                GUI.color = new Color(color.r, color.g, color.b, _moneyTime / (_timeMoneyTotal * 0.2f));
            }
            else if (_moneyTime > _timeMoneyTotal * 0.8f)
            {
                GUI.color = new Color(color.r, color.g, color.b, 1.0f - (_moneyTime - _timeMoneyTotal * 0.8f) / (_timeMoneyTotal * 0.2f));
            }

            // RotateAroundPivot changes GUI.matrix cumulatively, so the matrix is saved here and
            // restored before each coin to keep the rotations independent.
            Matrix4x4 initialMatrix = GUI.matrix;

            // _bigLost of 1 or more adds a coin above the central one, and 2 adds another below
            // it. For example, a change of 30 shows two coins.
            if(_bigLost > 0)
            {
                if (_looseCoins)
                {
                    GUIUtility.RotateAroundPivot(rotateValue, new Vector2(endValue.x + coinSize / 2, endValue.y));
                    GUI.DrawTexture(new Rect(endValue.x, endValue.y - coinSize / 2, coinSize, coinSize), ingameAssets.Coin);
                }
                else
                {
                    GUIUtility.RotateAroundPivot(-rotateValue, new Vector2(endValue.x, endValue.y));
                    GUI.DrawTexture(new Rect(endValue.x - coinSize / 2, endValue.y - coinSize / 2, coinSize, coinSize), ingameAssets.Coin);
                }
            }
            
            GUI.matrix = initialMatrix;
            GUIUtility.RotateAroundPivot(rotateValue, new Vector2(endValue.x + coinSize / 2, endValue.y + coinSize / 2));
            GUI.DrawTexture(new Rect(endValue.x, endValue.y, coinSize, coinSize), ingameAssets.Coin);

            GUI.matrix = initialMatrix;

            if (_bigLost > 1)
            {
                if (_looseCoins)
                {
                    GUIUtility.RotateAroundPivot(-rotateValue, new Vector2(endValue.x + coinSize / 2, endValue.y + coinSize));
                    GUI.DrawTexture(new Rect(endValue.x, endValue.y + coinSize / 2, coinSize, coinSize), ingameAssets.Coin);
                }
                else
                {
                    GUIUtility.RotateAroundPivot(-rotateValue, new Vector2(endValue.x + coinSize, endValue.y + coinSize));
                    GUI.DrawTexture(new Rect(endValue.x + coinSize / 2, endValue.y + coinSize / 2, coinSize, coinSize), ingameAssets.Coin);

                }
                
            }
            GUI.matrix = initialMatrix;
            GUI.color = color;
        }
        #endregion

        #region XP
        // XP panel, placed just left of the clock area. The extra third of an icon on the left
        // holds the star icon.
        GUI.BeginGroup(new Rect(Screen.width / 2 - LabelWidth - menuButtonsSquareSize / 2 - _xpIconsize / 3 - LabelHeight * 10 / 100, Screen.height / 30, LabelWidth + _xpIconsize / 3, LabelHeight + currentXPHeight));

        GUI.DrawTexture(new Rect(_xpIconsize / 3, 0, LabelWidth, LabelHeight), _topBarJaugeEmpty);

        // Both defaults equal the last threshold, so the ratio is 1 and the gauge shows full when
        // the level is past the table.
        int nextLevelXP = _currentPlayer.XPLevels[_currentPlayer.XPLevels.Count - 1];
        int currentLevelXP = _currentPlayer.XPLevels[_currentPlayer.XPLevels.Count - 1];

        // Inside the table, the progress is measured within the current level. It reads the index
        // currentXPLevel - 1, so the level must be at least 1.
        if (_currentPlayer.currentXPLevel <= _currentPlayer.XPLevels.Count - 1)
        {
            nextLevelXP = _currentPlayer.XPLevels[_currentPlayer.currentXPLevel] - _currentPlayer.XPLevels[_currentPlayer.currentXPLevel - 1];
            currentLevelXP = _currentPlayer.XP - _currentPlayer.XPLevels[_currentPlayer.currentXPLevel - 1];
        }

        // A nested group clips the full-gauge texture to the progress width. Example: thresholds
        // [0,100,250], level 2, XP 180 give 80/150 of LabelWidth. The multiplication runs before
        // the integer division.
        GUI.BeginGroup(new Rect(_xpIconsize / 3, 0, LabelWidth * currentLevelXP / nextLevelXP, LabelHeight));
        GUI.DrawTexture(new Rect(0, 0, LabelWidth, LabelHeight), _topBarJaugeFull);
        GUI.EndGroup();

        #region Texts
        GUI.DrawTexture(new Rect(0, 0, _xpIconsize, iconSize), _topBarIconStar);
        // The shown level is currentXPLevel minus 1.
        GUI.Label(new Rect(0, 0, _xpIconsize, iconSize), (GameManager.Instance.CurrentPlayer.currentXPLevel - 1).ToString(), _labelStyle);

        if (_currentPlayer.currentXPLevel <= _currentPlayer.XPLevels.Count - 1)
        {
            // Shows the total XP against the next level's total threshold, not progress within the
            // level.
            GUI.Label(new Rect(_xpIconsize, 3*LabelHeight/10, currentXPWidth, currentXPHeight), GameManager.Instance.CurrentPlayer.XP.ToString() + " / " + GameManager.Instance.CurrentPlayer.XPLevels[GameManager.Instance.CurrentPlayer.currentXPLevel].ToString(), _labelStyle);
        }
        else
        {
            GUI.Label(new Rect(_xpIconsize, 3*LabelHeight / 10, currentXPWidth, currentXPHeight), GameManager.Instance.CurrentPlayer.XP.ToString(), _labelStyle);
        }

        #endregion

        GUI.DrawTexture(new Rect(LabelWidth * 90 / 100, LabelHeight / 2, LabelHeight / 2, LabelHeight / 2), ingameAssets.PictoInfo);

        GUI.EndGroup();


        // Invisible button over the XP panel. Its top is Screen.height/35 rather than the panel's
        // /30.
        if (GUI.Button(new Rect(Screen.width / 2 - LabelWidth - menuButtonsSquareSize / 2 - _xpIconsize / 3, Screen.height / 35, LabelWidth + _xpIconsize / 3, LabelHeight), "  ", GUIStyle.none))
        {
            // Opens only if the game is not paused or a bottom-bar menu is open; that menu is
            // closed first, then the game pauses and the farm statistics component is added.
            if (!GameManager.Instance.IsPaused || GameManager.Instance.CurrentPlayer.BottomBar._currentMenu)
            {
                if (GameManager.Instance.CurrentPlayer.BottomBar._currentMenu)
                {
                    GameManager.Instance.CurrentPlayer.BottomBar.CloseCurrentMenu();
                }
                MenuManager.Instance.ClicButton();
                GameManager.Instance.CurrentPlayer.BottomBar.ResetDraggedItem();
                GameManager.Instance.IsPaused = true;
                gameObject.AddComponent<StatisticFarmMenu>();
            }
        }

        #endregion

        #region MOOD
        // Computed here and reused by the Time region below, which gates the fastest speed, so
        // Mood must be drawn before Time.
        int avgHappiness = 0;
        GUI.BeginGroup(new Rect(Screen.width / 2 + menuButtonsSquareSize / 2 - LabelHeight * 85 / 100, Screen.height / 30, LabelWidth + LabelHeight, LabelHeight));

        GUI.DrawTexture(new Rect(LabelHeight, 0, LabelWidth, LabelHeight), _topBarJaugeEmpty);

        if (AnimalManager.Instance.animals.Count > 0)
        {
            foreach (Animal animal in AnimalManager.Instance.animals)
            {
                avgHappiness += animal.happiness;
            }

            // Integer average. With no animals it stays 0, which shows the sad icon and disables
            // the forward button.
            avgHappiness /= AnimalManager.Instance.animals.Count;
        }

        // The mood gauge always shows at least 25%, plus avg/140 of the width: happiness 100 fills
        // about 96%, 0 fills 25%.
        GUI.BeginGroup(new Rect(LabelHeight, 0, LabelWidth * 25 / 100 + LabelWidth * avgHappiness / 140, LabelHeight));
        GUI.DrawTexture(new Rect(0, 0, LabelWidth, LabelHeight), _topBarJaugeFull);
        GUI.EndGroup();


        Texture moodIcon = _iconMoodNeutral;
        // Above 70 is happy, below 30 is sad, and 30 to 70 inclusive is neutral.
        if (avgHappiness > 70)
        {
            moodIcon = _iconMoodHappy;
        }
        else if (avgHappiness < 30)
        {
            moodIcon = _iconMoodSad;
        }

        GUI.DrawTexture(new Rect(LabelHeight * 8 / 10, 0, LabelHeight, LabelHeight), moodIcon);

        Color initialColor = GUI.color;
        // A triangle wave over one blink cycle: alpha rises 0.2→0.7 over the first half and falls
        // back over the second.
        if (_warningBlinkTimer < _warningBlinkDuration * 0.5f)
        {
            GUI.color = new Color(1.0f, 1.0f, 1.0f, _warningBlinkTimer + 0.2f);
        }
        else
        {
            GUI.color = new Color(1.0f, 1.0f, 1.0f, _warningBlinkDuration - _warningBlinkTimer + 0.2f);
        }
        // The color is set every call, but the warning icon is drawn only while the flag is on.
        if (AnimalManager.Instance.displayWarning)
        {
            GUI.DrawTexture(new Rect(LabelWidth * 0.75f, LabelHeight * 0.25f, LabelHeight * 0.5f, LabelHeight * 0.5f), _topBarIconWarning);
        }
        GUI.color = initialColor;

        GUI.DrawTexture(new Rect(LabelWidth * 80 / 100, LabelHeight / 2, LabelHeight / 2, LabelHeight / 2), ingameAssets.PictoInfo);

        GUI.EndGroup();

        // Same gate as the XP button, but the click sound plays even when the menu does not open.
        if (GUI.Button(new Rect(Screen.width / 2 + menuButtonsSquareSize / 2, Screen.height / 35, LabelWidth, LabelHeight), "  ", GUIStyle.none))
        {
            MenuManager.Instance.ClicButton();
            if (!GameManager.Instance.IsPaused || GameManager.Instance.CurrentPlayer.BottomBar._currentMenu)
            {
                if (GameManager.Instance.CurrentPlayer.BottomBar._currentMenu)
                {
                    GameManager.Instance.CurrentPlayer.BottomBar.CloseCurrentMenu();
                }
                GameManager.Instance.CurrentPlayer.BottomBar.ResetDraggedItem();
                GameManager.Instance.IsPaused = true;
                gameObject.AddComponent<StatisticAnimalMenu>();
            }
        }
        #endregion

        #region Time

        GUI.BeginGroup(new Rect(Screen.width / 2 + menuButtonsSquareSize / 2 + LabelWidth - LabelHeight * 85 / 100, Screen.height / 30, LabelWidth + LabelHeight, LabelHeight));

        GUI.DrawTexture(new Rect(LabelHeight, 0, LabelWidth, LabelHeight), _topBarIconBack);

        GUI.DrawTexture(new Rect(LabelHeight * 8 / 10, 0, LabelHeight * 0.75f, LabelHeight), _iconSablier);

        // Real-time games show the date in place of the speed buttons.
        if (GameManager.Instance.RealTimeGame)
        {
            GUI.Label(new Rect(LabelHeight + LabelWidth * 0.05f, LabelHeight * 0.15f, LabelWidth * 0.9f, LabelHeight * 0.7f), _currentPlayer.currentDay + "/" + _currentPlayer.currentMonth + "/" + _currentPlayer.currentYear, _labelStyle);
        }
        else
        {

            // The three buttons set the time multiplier to 1, 8 and 32.
            if (GUI.Button(new Rect(LabelHeight + LabelWidth * 0.2f, 0, LabelWidth * 0.25f, LabelHeight), string.Empty, _commonSkin.GetStyle("StopButton")))
            {
                MenuManager.Instance.ClicButton();
                GameManager.Instance.TimeMultiplicator = 1;
            }
            if (GUI.Button(new Rect(LabelHeight + LabelWidth * 0.42f, 0, LabelWidth * 0.25f, LabelHeight), string.Empty, _commonSkin.GetStyle("PlayButton")))
            {
                // During the intro tutorial at step 9, pressing play or forward marks the awaited
                // action as done.
                if (MenuManager.Instance.IsplayingIntroTuto && MenuManager.Instance.CurrentTuto != null && MenuManager.Instance.CurrentTuto.textNumber == 9)
                {
                    MenuManager.Instance.CurrentTuto.firstTutoActionWaiting = false;
                }
                MenuManager.Instance.ClicButton();
                GameManager.Instance.TimeMultiplicator = 8;
            }
            // Fast-forward needs an average happiness of at least 20; otherwise its focused
            // background is drawn as an inactive image with no click.
            if (avgHappiness > 19)
            {
                if (GUI.Button(new Rect(LabelHeight + LabelWidth * 0.65f, 0, LabelWidth * 0.25f, LabelHeight), string.Empty, _commonSkin.GetStyle("ForwardButton")))
                {
                    if (MenuManager.Instance.IsplayingIntroTuto && MenuManager.Instance.CurrentTuto != null && MenuManager.Instance.CurrentTuto.textNumber == 9)
                    {
                        MenuManager.Instance.CurrentTuto.firstTutoActionWaiting = false;
                    }
                    MenuManager.Instance.ClicButton();
                    GameManager.Instance.TimeMultiplicator = 32;
                }
            }
            else
            {
                GUI.DrawTexture(new Rect(LabelHeight + LabelWidth * 0.65f, 0, LabelWidth * 0.25f, LabelHeight), _commonSkin.GetStyle("ForwardButton").focused.background);
            }

        }
       
        GUI.EndGroup();

        // Viewport inside the clock face, 67% of the menu square, inset by 13.5% on each side.
        Rect _timeLapseRect = new Rect((Screen.width - menuButtonsSquareSize) / 2 + menuButtonsSquareSize * 0.135f,
            Screen.height / 100 + menuButtonsSquareSize * 0.135f,
            menuButtonsSquareSize * 0.67f, menuButtonsSquareSize * 0.67f);


        GUI.BeginGroup(_timeLapseRect);

        // The strip is 17*0.69 squares wide and shifted left by the hour fraction of that width,
        // so the clipped window shows the current time of day.
        Rect timeLimitSize = new Rect((17 * menuButtonsSquareSize * 0.69f) * -currentValue,
                0, 17 * menuButtonsSquareSize * 0.69f, menuButtonsSquareSize * 0.67f);

        GUI.DrawTexture(timeLimitSize, _timeLapse);



        GUI.EndGroup();
        // The clock frame is drawn after the strip so it sits on top of it.
        Rect _clockSize = new Rect((Screen.width - menuButtonsSquareSize) / 2, Screen.height / 100, menuButtonsSquareSize, menuButtonsSquareSize);
        GUI.DrawTexture(_clockSize, _clock);

        #endregion
    }

    /// <summary>
    /// Starts or restarts the coin effect. It does not reset _moneyTime, so a call during a running
    /// effect keeps the current progress.
    /// </summary>
    public void CoinsFx(int moneyValue)
    {
        _coinsFx = true;


        // Zero counts as a loss, so coins fall from the bag.
        if (moneyValue <= 0)
        {
            _looseCoins = true;
        }
        else
        {
            _looseCoins = false;
        }


        // Uses the absolute amount: over 50 gives three coins, 10 to 50 gives two, 9 or less gives
        // one.
        if (Mathf.Abs(moneyValue) > 50)
        {
            _bigLost = 2;
        }
        else if (Mathf.Abs(moneyValue) > 9)
        {
            _bigLost = 1;
        }
        else
        {
            _bigLost = 0;
        }


    }
}
