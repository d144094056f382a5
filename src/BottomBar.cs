/*
 * Draws a bottom bar of immediate-mode GUI buttons in OnGUI and lets the player drag consumables
 * from it into the scene. The first three slots open animated columns of food, cleaning and
 * medicine icons; the next four open the fair, shop and stock menus or a pause menu. Update
 * advances timers, grow and shrink animations and a dirt warning pulse, and OnGUI reads them to
 * draw the bar. Starting a drag writes DraggedType and DraggedCategory on the current player, and
 * ResetDraggedItem clears them again. At most one menu component is kept in _currentMenu; opening
 * another destroys it first. Start must run before OnGUI, because OnGUI relies on the texture
 * arrays it builds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BottomBar : MonoBehaviour
{
    /// <summary>
    /// Assigned to GUI.depth in every OnGUI call. In Unity, GUI with a lower depth value draws on
    /// top, so other GUI with a depth below 10 covers this bar.
    /// </summary>
    public int Depth = 10;

    /// <summary>
    /// Column index into _iconsTextures of the open submenu (0 feed, 1 clean, 2 heal), or -1 when
    /// none is open. OnGUI toggles it, and Update clears it once _displayMenuCounter runs out.
    /// </summary>
    public int currentButtonClicked = -1;
    /// <summary>
    /// Column whose icons are still growing in. OnGUI sets it back to -1 once the last icon of the
    /// column reaches full size.
    /// </summary>
    private int buttonAppearing = -1;
    /// <summary>
    /// Column whose icons are shrinking away after it closed. Update sets it back to -1 once
    /// _disappearButtonScale falls below 0.
    /// </summary>
    private int buttonDisappearing = -1;

    /// <summary>
    /// Seconds the current drag has lasted. Update drops the drag when this passes 15 or when the
    /// right mouse button is held.
    /// </summary>
    public float DraggedIconCounter = 0f;

    private GUISkin Skin;
    private IngameAssets IngameAssets;

    private Texture[] _FeedTextures;
    private Texture[] _CleanTextures;
    private Texture[] _HealTextures;
    private Texture[] _DraggedTextures;

    private Texture _StockTexture;
    private Texture _ShopTexture;
    private Texture _FoireTexture;
    private Texture _QuitTexture;

    /// <summary>
    /// Maps a column index to its textures. Element 0 of each inner array is the bar button, and
    /// elements 1 and up are the submenu icons stacked above it.
    /// </summary>
    private Texture[][] _iconsTextures;

    /// <summary>
    /// Grows from 0 by _buttonAppearSpeed per second. Icon j uses this value minus j *
    /// _buttonAppearDelay, clamped to 0..1, so each icon starts growing 0.25 after the one below
    /// it.
    /// </summary>
    private float _appearButtonScale = 0f;
    /// <summary>
    /// One scale shared by every icon of the closing column. It runs from 1 to below 0 at 6 per
    /// second, which takes about 0.17 s.
    /// </summary>
    private float _disappearButtonScale = 1f;
    private float _buttonAppearSpeed = 6f;
    private float _buttonAppearDelay = 0.25f;

    /// <summary>
    /// Seconds left before an open submenu closes by itself. It is set to 16 each time a column
    /// opens.
    /// </summary>
    private float _displayMenuCounter = 0f;

    /// <summary>
    /// These four layout values are recomputed from the screen size on every OnGUI call.
    /// DisplayProductionToShop reads them to find the shop slot.
    /// </summary>
    public float ButtonHorizontalSpace = 0f;
    public float ButtonVerticalSpace = 0f;
    public float FirstButtonY = 0f;
    public float FirstButtonX = 0f;

    /// <summary>
    /// Pulse value moving between 0 and 25 while dirt is at 0.7 or more. Dividing it by 50 gives a
    /// red tint alpha between 0 and 0.5.
    /// </summary>
    private float _dirtIcon = 0f;


    /// <summary>
    /// The one menu component this bar tracks. Every path that opens a menu destroys the previous
    /// one before replacing it.
    /// </summary>
    public BaseMenuIngame _currentMenu;


    /// <summary>
    /// Scratch values for one OnGUI call. A building button sets them, and the block at the end of
    /// OnGUI uses them to swap in the new menu.
    /// </summary>
    private bool openMenu = false;
    private BaseMenuIngame menu = null;

    /// <summary>
    /// Texture drawn under the cursor while something is dragged; null means no drag is active.
    /// DisplayMovingArrowAroundCursor stops as soon as this becomes null.
    /// </summary>
    private Texture _draggedTexture = null;

    private Texture _background = null;

    /// <summary>
    /// While true, Update counts down neither the submenu timer nor the drag timer, and submenus
    /// keep animating and drawing even when the game is paused. Starting a drag, or clicking the
    /// fair, shop or stock button on its tutorial step, clears it.
    /// </summary>
    public bool isTutorialIntro = false;


    // Use this for initialization
    public void Start()
    {
        openMenu = false;
        menu = null;
        // Reads the player's asset set through GameManager, so the current player must already
        // exist when Start runs.
        IngameAssets = GameManager.Instance.CurrentPlayer.IngameAssets;
        Skin = IngameAssets.BottomBarSkin;
        // Scales both number fonts to 3% of the screen height, for example 24 on an 800-pixel-high
        // screen.
        _NumberPositive = LocalizationManager.Instance.AdaptFont(Skin.GetStyle("NumberPositive"), Screen.height * 0.03f);
        _NumberNull = LocalizationManager.Instance.AdaptFont(Skin.GetStyle("NumberNull"), Screen.height * 0.03f);

        // Eight entries: the feed bar button, then the seven food textures shown as submenu icons
        // 1 to 7.
        _FeedTextures = new Texture[8] { IngameAssets.FeedTexture, 
                        IngameAssets.FoodTextures[0], IngameAssets.FoodTextures[1], IngameAssets.FoodTextures[2], IngameAssets.FoodTextures[3],
                        IngameAssets.FoodTextures[4], IngameAssets.FoodTextures[5], IngameAssets.FoodTextures[6]};

        _HealTextures = new Texture[5] {IngameAssets.HealTexture, 
                        IngameAssets.MedicineTextures[0], IngameAssets.MedicineTextures[1], IngameAssets.MedicineTextures[2],
                            IngameAssets.MedicineTextures[3]};

        _CleanTextures = new Texture[3] { IngameAssets.CleanAlone, 
                        IngameAssets.CleanAnimalAlone, IngameAssets.CleanFarmAlone};

        _StockTexture = IngameAssets.StockTexture;
        _ShopTexture = IngameAssets.ShopTexture;
        _FoireTexture = IngameAssets.FairTexture;
        _QuitTexture = IngameAssets.QuitTexture;

        // The order of this array sets the column numbers used throughout the class: 0 feed, 1
        // clean, 2 heal.
        _iconsTextures = new Texture[][] { _FeedTextures, _CleanTextures, _HealTextures };

        // A flat list of cursor textures. Foods sit at 0–6, the two cleaning tools at 7–8 and the
        // medicines at 9–12, and OnGUI picks an entry by adding a per-category offset to the icon
        // index.
        _DraggedTextures = new Texture[13] { IngameAssets.FoodTextures[0], IngameAssets.FoodTextures[1], IngameAssets.FoodTextures[2], IngameAssets.FoodTextures[3],
                        IngameAssets.FoodTextures[4], IngameAssets.FoodTextures[5], IngameAssets.FoodTextures[6],
                        IngameAssets.CleanAnimalAlone, IngameAssets.CleanFarmAlone,
                        IngameAssets.MedicineTextures[0], IngameAssets.MedicineTextures[1], IngameAssets.MedicineTextures[2],
                            IngameAssets.MedicineTextures[3]};

    }

    // Update is called once per frame
    void Update()
    {
        // The automatic close countdown only runs while a column is open. When it expires, the
        // open column becomes the disappearing one so that it shrinks away.
        if (this.currentButtonClicked >= 0 && !isTutorialIntro)
        {
            _displayMenuCounter -= Time.deltaTime;
            if (_displayMenuCounter < 0f)
            {
                this.buttonDisappearing = currentButtonClicked;
                this.currentButtonClicked = -1;
            }
        }

        if (this.buttonAppearing >= 0)
        {
            // The grow animation pauses together with the game, except during the tutorial intro.
            if (GameManager.Instance.IsPaused == false || isTutorialIntro)
            {
                if (currentButtonClicked != -1)
                {
                    Texture[] iconsTextures = _iconsTextures[currentButtonClicked];
                    // Growth stops at 1 + length * 0.25. For the feed column (length 8) that is
                    // 3.0, which lets icon 7 reach full scale at 2.75; at 6 per second this takes
                    // 0.5 s.
                    if (_appearButtonScale < 1f + iconsTextures.Length * _buttonAppearDelay)
                    {
                        _appearButtonScale += _buttonAppearSpeed * Time.deltaTime;
                    }
                }
            }
        }
        if (this.buttonDisappearing >= 0)
        {
            // The scale keeps shrinking even while paused; OnGUI is the one that hides the
            // shrinking icons during a pause.
            _disappearButtonScale -= _buttonAppearSpeed * Time.deltaTime;
            if (_disappearButtonScale < 0f)
            {
                this.buttonDisappearing = -1;
            }
        }

        // DraggedType of -1 means no drag. A drag is dropped after 15 s or when the right mouse
        // button is held down.
        if (GameManager.Instance.CurrentPlayer.DraggedType >= 0 && !isTutorialIntro)
        {
            DraggedIconCounter += Time.deltaTime;
            if (Input.GetMouseButton(1) || DraggedIconCounter > 15f)
            {
                ResetDraggedItem();
            }
        }
        else if (!isTutorialIntro)
        {
            DraggedIconCounter = 0f;
        }

        // The pulse runs from 0 up to 25 and back at 18 per second, so each half of the swing
        // takes about 1.4 s.
        if (GameManager.Instance.CurrentPlayer._dirtPercentage >= 0.7f)
        {
            float speedIconDirt = 18f;
            if (iconDirtDisplayPlus)
                _dirtIcon += Time.deltaTime * speedIconDirt;
            else
                _dirtIcon -= Time.deltaTime * speedIconDirt;

            // The direction flips at the limits, so _dirtIcon can overshoot 25 or drop below 0 by
            // up to one frame's step before turning.
            if (_dirtIcon >= 25f)
                iconDirtDisplayPlus = false;
            else if (_dirtIcon <= 0f)
                iconDirtDisplayPlus = true;
        }
        else if (_dirtIcon != 0f)
        {
            // Once dirt drops below 0.7 the pulse resets to 0, and so does the tint alpha.
            _dirtIcon = 0f;
        }

    }


    /// <summary>
    /// Unity calls this once per GUI event, not only once per frame, so the clicks, MouseDown
    /// checks and drawing below all run for every event.
    /// </summary>
    void OnGUI()
    {
        // Nothing is drawn while the start animation plays, or while a message is shown outside
        // the intro tutorial.
        if (GameManager.Instance.CurrentPlayer.PlayStartAnim || (MenuManager.Instance.MessageDisplayed && !MenuManager.Instance.IsplayingIntroTuto))
        {
            return;
        }

        // Buttons stay visible but cannot be clicked while the pause menu is open. GUI.enabled is
        // set back to true at the end so that later GUI is not affected.
        GUI.depth = Depth;
        // disable button when menu displayed
        GUI.enabled = !GameManager.Instance.IsPauseMenuOpened;

        // Example on a 1280x800 screen: maxHeight is 136 and the icon size is 102. The bar top is
        // at 800 - 112.2 = 687.8, and the first slot's x is 640 - 357 = 283, so the seven slots
        // span 283 to 997 and are centered.
        float maxHeight = Screen.height * 0.17f;
        float _guiRatioHeight = maxHeight * 0.75f;

        ButtonHorizontalSpace = _guiRatioHeight * 1f;
        ButtonVerticalSpace = _guiRatioHeight;

        FirstButtonY = Screen.height - _guiRatioHeight * 1.1f;
        FirstButtonX = Screen.width * 0.5f - 3.5f * ButtonHorizontalSpace;

        bool mouseOutsideSubMenuRect = true;
        int nbiconNotDisplayed = 0;

        // Draws the three category buttons in slots 0–2; clicking one toggles its submenu column.
        for (int j = 0; j < _iconsTextures.Length; j++)
        {
            Texture[] iconsTextures = _iconsTextures[j];
            if (iconsTextures.Length > 0)
            {
                Rect rectFirstIcon = new Rect(FirstButtonX + ButtonHorizontalSpace * j, FirstButtonY, _guiRatioHeight, _guiRatioHeight);
                // GUI.Button reports true on the event where the click is released over the
                // button. Clicks are ignored while a message is shown.
                if (this.DisplayIcon(rectFirstIcon, iconsTextures[0], false, false) && !MenuManager.Instance.MessageDisplayed)
                {
                    _disappearButtonScale = 1f;

                    MenuManager.Instance.ClicButton();

                    // Clicking the open column's button again closes it and drops any drag in
                    // progress.
                    if (currentButtonClicked == j)
                        ResetDraggedItem();

                    _disappearButtonScale = 1f;
                    // The previously open column (or -1 if none) starts its shrink animation from
                    // full scale.
                    buttonDisappearing = currentButtonClicked;
                    if (currentButtonClicked == j)
                        currentButtonClicked = -1;
                    else
                    {
                        if (this._currentMenu)
                        {
                            // destroy current menu
                            Object.Destroy(this._currentMenu);
                        }
                        // During the intro tutorial, opening the feed or clean column on the
                        // matching tutorial step marks that step's action as done.
                        if (MenuManager.Instance.IsplayingIntroTuto && (MenuManager.Instance.CurrentTuto != null))
                        {
                            if ((MenuManager.Instance.CurrentTuto.textNumber == 2 && j == 0) ||
                                (MenuManager.Instance.CurrentTuto.textNumber == 6 && j == 1))
                            {
                                MenuManager.Instance.CurrentTuto.firstTutoActionWaiting = false;
                            }
                            
                        }

                        if (MenuManager.Instance.IsplayingIntroTuto && (MenuManager.Instance.CurrentTuto != null))
                        {
                            if ((MenuManager.Instance.CurrentTuto.textNumber == 2 && j == 0) ||
                                (MenuManager.Instance.CurrentTuto.textNumber == 5 && j == 1))
                            {
                                MenuManager.Instance.CurrentTuto.firstTutoActionWaiting = false;
                            }

                        }
                        // Opens the new column with its grow animation starting from 0 and a 16 s
                        // countdown.
                        currentButtonClicked = j;
                        _appearButtonScale = 0f;
                        buttonAppearing = currentButtonClicked;
                        _displayMenuCounter = 16f;
                    }
                }
                // Mouse presses on a bar button are recorded as inside the bar.
                if (Event.current.type == EventType.MouseDown)
                {
                    if (rectFirstIcon.Contains(Event.current.mousePosition))
                        mouseOutsideSubMenuRect = false;
                }
            }
        }
        if (this.currentButtonClicked >= 0)
        {
            // Submenu icons are hidden while the game is paused, except during the tutorial intro.
            if (GameManager.Instance.IsPaused == false || isTutorialIntro)
            {
                _guiRatioHeight = maxHeight * 0.75f;
                ButtonVerticalSpace = _guiRatioHeight;
                Texture[] iconsTextures = _iconsTextures[currentButtonClicked];
                if (iconsTextures.Length > 1)
                {
                    for (int j = 1; j < iconsTextures.Length; j++)
                    {
                        // Example: with _appearButtonScale at 0.9, icon 1 gets 0.65, icon 2 gets
                        // 0.4, icon 3 gets 0.15, and icon 4 is clamped to 0.
                        float ratio = _appearButtonScale - j * _buttonAppearDelay;
                        if (ratio > 1f)
                        {
                            ratio = 1f;
                            // Once the top icon is at full size, the grow animation is finished;
                            // Update only advances the scale while buttonAppearing is 0 or more.
                            if (j == iconsTextures.Length - 1)
                                this.buttonAppearing = -1;
                        }
                        if (ratio < 0f)
                        {
                            ratio = 0f;
                        }
                        // Default rectangle: icon j sits j rows above the bar button. The (1 -
                        // ratio) * 0.5 shift keeps the icon's center fixed while it scales.
                        Rect rectIcon = new Rect(FirstButtonX + ButtonHorizontalSpace * currentButtonClicked + _guiRatioHeight * (1f - ratio) * 0.5f,
                                        FirstButtonY - ButtonVerticalSpace * j + _guiRatioHeight * (1f - ratio) * 0.5f, _guiRatioHeight * ratio, _guiRatioHeight * ratio);

                        // One stock count per icon (icon j uses entry j - 1). Bonus items that are
                        // not active get -1 and are not drawn.
                        List<int> NumberConsumable = new List<int>();

                        nbiconNotDisplayed = 0;
                        int nbBonusConso = 0;

                        // Feed column: the regular food counts come first, followed by one entry
                        // for each bonus food.
                        if (currentButtonClicked == 0)
                        {
                            for (int i = 0; i < Datas.numberFoods; i++)
                                NumberConsumable.Add(GameManager.Instance.CurrentPlayer.Inventory.Consumables[i]);
                            for (int i = 0; i < Datas.numberFoodsBonus; i++)
                            {
                                if (GameManager.Instance.CurrentPlayer.Inventory.BonusActive[i])
                                {
                                    NumberConsumable.Add(GameManager.Instance.CurrentPlayer.Inventory.ConsumablesBonus[i]);
                                }
                                else
                                {
                                    NumberConsumable.Add(-1);
                                    nbBonusConso++;
                                }
                            }
                            // Counts the hidden bonus entries below icon j, so that visible icons
                            // move down to close the gaps.
                            for (int i = Datas.numberFoods; i < j; i++)
                            {
                                if (NumberConsumable[i] == -1)
                                {
                                    nbiconNotDisplayed++;
                                }
                            }
                            // positive : smaller : ex 7 / 3 => ratio =  - ...
                            // negative : biger : 3 / 7   =>  ratio = + ...
                            float ratioHeight = -(Datas.numberFoodsBonus / 20f) / Datas.numberFoodsBonus * (Datas.numberFoodsBonus - nbBonusConso) + 1f;
                            // ratioHeight reduces to 1 - activeBonus / 20; for example, 3 active
                            // bonus foods give 0.85, so every icon in the column is 15% smaller
                            // and pulled toward the bar. The (1 - ratioHeight) * 0.5 term
                            // recenters the smaller icon in its slot.
                            rectIcon = new Rect(FirstButtonX + ButtonHorizontalSpace * currentButtonClicked * ratioHeight + _guiRatioHeight * (1f - ratio) * 0.5f * ratioHeight + _guiRatioHeight * (1f - ratioHeight) * 0.5f,
                                    FirstButtonY - ButtonVerticalSpace * (j - nbiconNotDisplayed) * ratioHeight + _guiRatioHeight * (1f - ratio) * 0.5f * ratioHeight,
                                            _guiRatioHeight * ratio * ratioHeight, _guiRatioHeight * ratio * ratioHeight);
                        }
                        else if (currentButtonClicked == 2)
                        {
                            // Heal column: the counts after the food entries in Consumables,
                            // followed by the remaining bonus entries, hidden unless active.
                            for (int i = Datas.numberFoods; i < GameManager.Instance.CurrentPlayer.Inventory.Consumables.Count; i++)
                                NumberConsumable.Add(GameManager.Instance.CurrentPlayer.Inventory.Consumables[i]);
                            for (int i = Datas.numberFoodsBonus; i < Datas.ConsumablesBonusNames.Count; i++)
                            {
                                if (GameManager.Instance.CurrentPlayer.Inventory.BonusActive[i])
                                {
                                    NumberConsumable.Add(GameManager.Instance.CurrentPlayer.Inventory.ConsumablesBonus[i]);
                                }
                                else
                                {
                                    NumberConsumable.Add(-1);
                                }
                            }
                            // Consumables.Count - numberFoods is the number of regular heal
                            // entries, so this scan starts where the heal bonus entries begin.
                            for (int i = GameManager.Instance.CurrentPlayer.Inventory.Consumables.Count - Datas.numberFoods; i < j; i++)
                            {
                                if (NumberConsumable[i] == -1)
                                {
                                    nbiconNotDisplayed++;
                                }
                            }
                            rectIcon = new Rect(FirstButtonX + ButtonHorizontalSpace * currentButtonClicked + _guiRatioHeight * (1f - ratio) * 0.5f,
                                                FirstButtonY - ButtonVerticalSpace * (j - nbiconNotDisplayed) + _guiRatioHeight * (1f - ratio) * 0.5f, _guiRatioHeight * ratio, _guiRatioHeight * ratio);
                        }


                        else if (currentButtonClicked == 1)
                        {
                            // Clean column: its tools have no stock, so NumberConsumable stays
                            // empty and each icon can be dragged at any time. GUI.RepeatButton is
                            // true on every event while held, so the drag starts as soon as the
                            // button is pressed.
                            if (DisplayDragIcon(rectIcon, iconsTextures[j]))
                            {
                                // The click sound plays only when the cursor texture changes, so
                                // holding the button does not repeat it. The index picks entries 7
                                // and 8 only if numberFoods + numberFoodsBonus equals 7.
                                if (_draggedTexture != _DraggedTextures[Datas.numberFoods + Datas.numberFoodsBonus + j - 1])
                                    MenuManager.Instance.ClicButton();

                                if (isTutorialIntro)
                                    isTutorialIntro = false;

                                _draggedTexture = _DraggedTextures[Datas.numberFoods + Datas.numberFoodsBonus + j - 1];
                                // DraggedType is the index within the category (0-based), and
                                // DraggedCategory is the column; ResetDraggedItem sets both back
                                // to -1.
                                GameManager.Instance.CurrentPlayer.DraggedType = j - 1;
                                GameManager.Instance.CurrentPlayer.DraggedCategory = currentButtonClicked;

                                if (MenuManager.Instance.IsplayingIntroTuto && (MenuManager.Instance.CurrentTuto != null))
                                {
                                    if (MenuManager.Instance.CurrentTuto.textNumber == 7)
                                    {
                                        MenuManager.Instance.CurrentTuto.firstTutoActionWaiting = false;
                                    }
                                }

                                // The first drag of each cleaning tool starts the arrow animation
                                // around the cursor, and the player's one-time flag is cleared.
                                if (j - 1 == 0 && GameManager.Instance.CurrentPlayer.firstTimeClean)
                                {
                                    GameManager.Instance.CurrentPlayer.firstTimeClean = false;
                                    // displayed arrow around cursor
                                    StartCoroutine(DisplayMovingArrowAroundCursor());
                                }
                                else if (j - 1 == 1 && GameManager.Instance.CurrentPlayer.firstTimeWash)
                                {
                                    GameManager.Instance.CurrentPlayer.firstTimeWash = false;
                                    // displayed arrow around cursor
                                    StartCoroutine(DisplayMovingArrowAroundCursor());
                                }

                            }
                        }

                        //clic and drag icon
                        if (NumberConsumable.Count == 0 || NumberConsumable[j - 1] == -1)
                        {
                        }
                        else if (NumberConsumable[j - 1] > 0)
                        {
                            // Only icons with a stock above 0 can be dragged. A count of 0 falls
                            // through to the inactive drawing below, and the empty clean list and
                            // hidden -1 entries draw nothing here.
                            if (DisplayDragIcon(rectIcon, iconsTextures[j]))
                            {
                                if (currentButtonClicked == 1)
                                {
                                    if (_draggedTexture != _DraggedTextures[Datas.numberFoods + Datas.numberFoodsBonus + j - 1])
                                        MenuManager.Instance.ClicButton();

                                    if (isTutorialIntro)
                                        isTutorialIntro = false;

                                    _draggedTexture = _DraggedTextures[Datas.numberFoods + Datas.numberFoodsBonus + j - 1];
                                }
                                else if (currentButtonClicked == 2)
                                {
                                    // The heal offset adds 2 for the cleaning tools, so heal icons
                                    // 1–4 map to medicine entries 9–12 under the same sum of 7.
                                    if (_draggedTexture != _DraggedTextures[Datas.numberFoods + Datas.numberFoodsBonus + 2 + j - 1])
                                        MenuManager.Instance.ClicButton();

                                    if (isTutorialIntro)
                                        isTutorialIntro = false;

                                    _draggedTexture = _DraggedTextures[Datas.numberFoods + Datas.numberFoodsBonus + 2 + j - 1];
                                }
                                else
                                {
                                    // For food, the icon index maps directly to entries 0–6 of
                                    // _DraggedTextures.
                                    if (_draggedTexture != _DraggedTextures[j - 1])
                                        MenuManager.Instance.ClicButton();

                                    if (MenuManager.Instance.IsplayingIntroTuto && (MenuManager.Instance.CurrentTuto != null))
                                    {
                                        if (MenuManager.Instance.CurrentTuto.textNumber == 3)
                                        {
                                            MenuManager.Instance.CurrentTuto.firstTutoActionWaiting = false;
                                        }
                                    }

                                    if (isTutorialIntro)
                                        isTutorialIntro = false;

                                    _draggedTexture = _DraggedTextures[j - 1];
                                }
                                GameManager.Instance.CurrentPlayer.DraggedType = j - 1;
                                GameManager.Instance.CurrentPlayer.DraggedCategory = currentButtonClicked;

                                // Taking a medicine closes the heal column right away; the food
                                // column stays open.
                                if (currentButtonClicked == 2)
                                {
                                    // close this submenu
                                    this.buttonDisappearing = currentButtonClicked;
                                    this.currentButtonClicked = -1;
                                }
                            }
                            // The stock count is drawn only once the icon has reached full size.
                            if (ratio == 1f)
                                DisplayNumberStock(rectIcon, NumberConsumable[j - 1]);
                        }
                        else
                        {
                            // A press on an out-of-stock icon sets LockCameraMove on the main
                            // camera's CameraController.
                            if (Event.current.type == EventType.MouseDown)
                            {
                                if (rectIcon.Contains(Event.current.mousePosition))
                                    Camera.main.GetComponent<CameraController>().LockCameraMove = true;
                            }

                            // Out of stock: drawn with the inactive overlay. DisplayIcon returns
                            // false in this case, so the icon cannot be clicked.
                            DisplayIcon(rectIcon, iconsTextures[j], true, false);
                            if (ratio == 1f)
                                DisplayNumberStock(rectIcon, NumberConsumable[j - 1]);
                        }
                        if (Event.current.type == EventType.MouseDown)
                        {
                            if (rectIcon.Contains(Event.current.mousePosition))
                                mouseOutsideSubMenuRect = false;
                        }
                    }
                }
            }
        }
        // Redraws the closing column with the same layout rules, using the shared shrink scale
        // instead of the per-icon ratio.
        if (this.buttonDisappearing >= 0)
        {
            if (GameManager.Instance.IsPaused == false || isTutorialIntro)
            {
                Texture[] iconsTextures = _iconsTextures[buttonDisappearing];
                if (iconsTextures.Length > 1)
                {
                    for (int j = 1; j < iconsTextures.Length; j++)
                    {
                        nbiconNotDisplayed = 0;
                        Rect rectIcon = new Rect(FirstButtonX + ButtonHorizontalSpace * buttonDisappearing + _guiRatioHeight * (1f - _disappearButtonScale) * 0.5f,
                                        FirstButtonY - ButtonVerticalSpace * j + _guiRatioHeight * (1f - _disappearButtonScale) * 0.5f, _guiRatioHeight * _disappearButtonScale, _guiRatioHeight * _disappearButtonScale);

                        List<int> NumberConsumable = new List<int>();

                        // Rebuilds the same count list as the open branch, so that hidden bonus
                        // items leave the same gaps during the shrink.
                        if (buttonDisappearing == 0)
                        {
                            for (int i = 0; i < Datas.numberFoods; i++)
                                NumberConsumable.Add(GameManager.Instance.CurrentPlayer.Inventory.Consumables[i]);
                            int nbBonusConso = 0;
                            for (int i = 0; i < Datas.numberFoodsBonus; i++)
                            {
                                if (GameManager.Instance.CurrentPlayer.Inventory.BonusActive[i])
                                {
                                    NumberConsumable.Add(GameManager.Instance.CurrentPlayer.Inventory.ConsumablesBonus[i]);
                                }
                                else
                                {
                                    nbBonusConso++;
                                    NumberConsumable.Add(-1);
                                }
                            }
                            for (int i = Datas.numberFoods; i < j; i++)
                            {
                                if (NumberConsumable[i] == -1)
                                {
                                    nbiconNotDisplayed++;
                                }
                            }
                            // positive : smaller : ex 7 / 3 => ratio =  -    
                            // negative : biger : 3 / 7   =>  ratio = +    
                            float ratioHeight = -(Datas.numberFoodsBonus / 20f) / Datas.numberFoodsBonus * (Datas.numberFoodsBonus - nbBonusConso) + 1f; ;
                            rectIcon = new Rect(FirstButtonX + ButtonHorizontalSpace * buttonDisappearing * ratioHeight + _guiRatioHeight * (1f - _disappearButtonScale) * 0.5f * ratioHeight + _guiRatioHeight * (1f - ratioHeight) * 0.5f,
                                    FirstButtonY - ButtonVerticalSpace * (j - nbiconNotDisplayed) * ratioHeight + _guiRatioHeight * (1f - _disappearButtonScale) * 0.5f * ratioHeight,
                                                _guiRatioHeight * _disappearButtonScale * ratioHeight, _guiRatioHeight * _disappearButtonScale * ratioHeight);
                        }
                        else if (buttonDisappearing == 2)
                        {
                            for (int i = Datas.numberFoods; i < GameManager.Instance.CurrentPlayer.Inventory.Consumables.Count; i++)
                                NumberConsumable.Add(GameManager.Instance.CurrentPlayer.Inventory.Consumables[i]);
                            for (int i = Datas.numberFoodsBonus; i < Datas.ConsumablesBonusNames.Count; i++)
                            {
                                if (GameManager.Instance.CurrentPlayer.Inventory.BonusActive[i])
                                {
                                    NumberConsumable.Add(GameManager.Instance.CurrentPlayer.Inventory.ConsumablesBonus[i]);
                                }
                                else
                                {
                                    NumberConsumable.Add(-1);
                                }
                            }
                            for (int i = GameManager.Instance.CurrentPlayer.Inventory.Consumables.Count - Datas.numberFoods; i < j; i++)
                            {
                                if (NumberConsumable[i] == -1)
                                {
                                    nbiconNotDisplayed++;
                                }
                            }
                            rectIcon = new Rect(FirstButtonX + ButtonHorizontalSpace * buttonDisappearing + _guiRatioHeight * (1f - _disappearButtonScale) * 0.5f,
                                            FirstButtonY - ButtonVerticalSpace * (j - nbiconNotDisplayed) + _guiRatioHeight * (1f - _disappearButtonScale) * 0.5f,
                                                        _guiRatioHeight * _disappearButtonScale, _guiRatioHeight * _disappearButtonScale);

                        }
                        else if (buttonDisappearing == 1)
                        {
                        }

                        // Hidden entries are skipped. The clean column's empty list also skips all
                        // of its icons here, so that column vanishes at once.
                        if (NumberConsumable.Count == 0 || NumberConsumable[j - 1] == -1)
                        {
                            continue;
                        }
                        else if (NumberConsumable[j - 1] > 0)
                        {
                            if (DisplayIcon(rectIcon, iconsTextures[j], false, false))
                            {

                            }
                        }
                        else
                        {
                            DisplayIcon(rectIcon, iconsTextures[j], true, false);
                        }
                    }
                }
            }
        }

        // The dragged item follows the cursor at 55% of the icon size and is hidden while paused
        // or while a message is shown.
        if (_draggedTexture && GameManager.Instance.IsPaused == false && !MenuManager.Instance.MessageDisplayed)
        {
            float draggedTextureSize = _guiRatioHeight * 0.55f;
            // Input.mousePosition counts y from the bottom of the screen while GUI counts from the
            // top, hence Screen.height - y.
            Rect newDraggedRect = new Rect(Input.mousePosition.x - draggedTextureSize * 0.5f, Screen.height - Input.mousePosition.y - draggedTextureSize * 0.5f,
                draggedTextureSize, draggedTextureSize);
            GUI.DrawTexture(newDraggedRect, _draggedTexture);
        }

        // Cleared on every call, so only a building button clicked during this call opens a menu
        // in the block at the end.
        openMenu = false;
        menu = null;

        // Slots 3 to 6 hold the fair, shop, stock and quit buttons, one slot width apart.
        Rect _rectIconBuilding = new Rect(FirstButtonX + ButtonHorizontalSpace * 3f, FirstButtonY, _guiRatioHeight, _guiRatioHeight);
        if (DisplayIcon(_rectIconBuilding, _FoireTexture, false, false) && GameManager.Instance.IsPaused == false && !MenuManager.Instance.MessageDisplayed)
        {
            MenuManager.Instance.ClicButton();

            // On tutorial step 16, the fair opens only when the tutorial window reports its click.
            // The callback then does the menu swap itself, because that happens after this OnGUI
            // call has ended.
            if (MenuManager.Instance.IsplayingIntroTuto && (MenuManager.Instance.CurrentTuto != null) && MenuManager.Instance.CurrentTuto.textNumber == 16)
            {
                MenuManager.Instance.CurrentTuto.firstTutoActionWaiting = false;

                if (this._currentMenu)
                {
                    // destroy current menu
                    Object.Destroy(this._currentMenu);
                }

                isTutorialIntro = false;

                if (_draggedTexture)
                    ResetDraggedItem();

                // Each click on this step adds another handler to Clicked.
                MenuManager.Instance.CurrentTuto.Clicked += delegate(bool a)
                {
                    GameManager.Instance.IsPaused = true;

                    openMenu = true;
                    menu = this.gameObject.AddComponent<FairMenu>();

                    if (this._currentMenu)
                    {
                        // destroy current menu
                        Object.Destroy(this._currentMenu);
                    }

                    if (_draggedTexture)
                        ResetDraggedItem();
                    _disappearButtonScale = 1f;
                    this.currentButtonClicked = -1;
                    this._currentMenu = menu;
                };
            }
            else
            {
                // Outside the tutorial step the menu is added now, and the shared block at the end
                // of OnGUI replaces _currentMenu with it.
                GameManager.Instance.IsPaused = true;

                menu = this.gameObject.AddComponent<FairMenu>();
                openMenu = true;
                GameManager.Instance.DisplayAd++;
            }

        }

        _rectIconBuilding = new Rect(FirstButtonX + ButtonHorizontalSpace * 4f, FirstButtonY, _guiRatioHeight, _guiRatioHeight);
        // The shop follows the same pattern as the fair, with its tutorial callback on step 12.
        if (DisplayIcon(_rectIconBuilding, _ShopTexture, false, false) && GameManager.Instance.IsPaused == false && !MenuManager.Instance.MessageDisplayed)
        {
            MenuManager.Instance.ClicButton();


            if (MenuManager.Instance.IsplayingIntroTuto && (MenuManager.Instance.CurrentTuto != null) && MenuManager.Instance.CurrentTuto.textNumber == 12)
            {
                MenuManager.Instance.CurrentTuto.firstTutoActionWaiting = false;

                if (this._currentMenu)
                {
                    // destroy current menu
                    Object.Destroy(this._currentMenu);
                }

                isTutorialIntro = false;

                if (_draggedTexture)
                    ResetDraggedItem();

                MenuManager.Instance.CurrentTuto.Clicked += delegate(bool a)
                {
                    GameManager.Instance.IsPaused = true;

                    menu = this.gameObject.AddComponent<ShopMenu>();
                    openMenu = true;
                    if (this._currentMenu)
                    {
                        // destroy current menu
                        Object.Destroy(this._currentMenu);
                    }

                    if (_draggedTexture)
                        ResetDraggedItem();

                    _disappearButtonScale = 1f;
                    this.currentButtonClicked = -1;
                    this._currentMenu = menu;
                };
            }
            else
            {
                GameManager.Instance.IsPaused = true;
                menu = this.gameObject.AddComponent<ShopMenu>();
                openMenu = true;
                GameManager.Instance.DisplayAd++;
            }

        }

        _rectIconBuilding = new Rect(FirstButtonX + ButtonHorizontalSpace * 5f, FirstButtonY, _guiRatioHeight, _guiRatioHeight);
        // Stock: while the count of shown messages for entry 7 is below its maximum, a tutorial
        // window comes first and the menu opens from its Clicked callback. If OpenTutorialWindow
        // returns null, no menu opens on that click.
        if (DisplayIcon(_rectIconBuilding, _StockTexture, false, false) && GameManager.Instance.IsPaused == false && !MenuManager.Instance.MessageDisplayed)
        {
            MenuManager.Instance.ClicButton();

            if (this._currentMenu)
            {
                // destroy current menu
                Object.Destroy(this._currentMenu);
            }

            isTutorialIntro = false;

            if (_draggedTexture)
                ResetDraggedItem();

            if (GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[7] < GameManager.Instance.CurrentPlayer.DidacticielMessagesMaxDisplay[7] && !MenuManager.Instance.MessageDisplayed)
            {
                // The count is increased before the window opens, so each click uses up one of the
                // allowed displays.
                GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[7]++;

                TutorialWindow winTuto = MenuManager.Instance.OpenTutorialWindow(LocalizationManager.Instance.GetString(Datas.DidacticielMessage[7]), 0f, true, 2);
                if (winTuto != null)
                {
                    winTuto.Clicked += delegate(bool a)
					{
						GameManager.Instance.IsPaused = true;
						menu = this.gameObject.AddComponent<StockMenu>();
						if (this._currentMenu)
						{
							// destroy current menu
							Object.Destroy(this._currentMenu);
						}

                        if (_draggedTexture)
                            ResetDraggedItem();

						_disappearButtonScale = 1f;
						this.currentButtonClicked = -1;
						this._currentMenu = menu;
						openMenu = true;
					};
                }



            }
            else
            {
                // After the tutorial message has been shown its maximum number of times, the stock
                // menu opens directly.
                GameManager.Instance.IsPaused = true;
                menu = this.gameObject.AddComponent<StockMenu>();
                openMenu = true;
                GameManager.Instance.DisplayAd++;
            }

        }

        _rectIconBuilding = new Rect(FirstButtonX + ButtonHorizontalSpace * 6f, FirstButtonY, _guiRatioHeight, _guiRatioHeight);
        // Quit adds a PauseMenu to the player's object, not to this one. Since menu is still null
        // here, the final block destroys any current menu and leaves _currentMenu null.
        if (DisplayIcon(_rectIconBuilding, _QuitTexture, false, false) && GameManager.Instance.IsPaused == false && !MenuManager.Instance.MessageDisplayed)
        {
            MenuManager.Instance.ClicButton();
            GameManager.Instance.IsPaused = true;
            GameManager.Instance.CurrentPlayer.gameObject.AddComponent<PauseMenu>();

            openMenu = true;
        }

        // Shared swap for menus opened during this call: drop any drag, destroy the old menu,
        // close the open column and store the new menu.
        if (openMenu)
        {
            if (this._draggedTexture)
                ResetDraggedItem();
            if (this._currentMenu)
            {
                // destroy current menu
                Object.Destroy(this._currentMenu);
            }
            _disappearButtonScale = 1f;
            this.currentButtonClicked = -1;
            this._currentMenu = menu;
            openMenu = false;
        }






        if (Event.current.type == EventType.MouseDown && mouseOutsideSubMenuRect == true)
        {
            if (this.currentButtonClicked >= 0)
            {
            }
        }

        // Re-enables GUI for whatever draws after this bar.
        GUI.enabled = true;
    }

    /// <summary>
    /// Draws the slot background and a half-size icon inset 25% from the left and 20% from the top,
    /// then places an invisible repeat button over the whole slot.
    /// </summary>
    private bool DisplayDragIcon(Rect rect, Texture icon)
    {
        GUI.DrawTexture(rect, IngameAssets.EmptyIcon[0]);
        Rect rectIcon = new Rect(rect.x + rect.width * 0.25f, rect.y + rect.height * 0.2f, rect.width * 0.5f, rect.height * 0.5f);

        // When dirt is at 0.7 or more, the farm-cleaning icon gets a second pass tinted dark red
        // with alpha _dirtIcon / 50; GUI.color is restored to white after each pass.
        if (icon == IngameAssets.CleanFarmAlone && GameManager.Instance.CurrentPlayer._dirtPercentage >= 0.7f)
        {
            GUI.DrawTexture(rect, IngameAssets.EmptyIcon[0]);
            GUI.color = new Color(0.5f, 0f, 0f, _dirtIcon / (50f));
            GUI.DrawTexture(rect, IngameAssets.EmptyIcon[0]);
            GUI.color = Color.white;

            GUI.DrawTexture(rectIcon, icon);

            GUI.color = new Color(0.5f, 0f, 0f, _dirtIcon / (50f));
            GUI.DrawTexture(rectIcon, icon);
            GUI.color = Color.white;
        }
        else
            GUI.DrawTexture(rectIcon, icon);


        return GUI.RepeatButton(rect, string.Empty, Skin.GetStyle("EmptyIcon"));
    }

    /// <summary>
    /// Draws one icon slot. It returns true only for an enabled slot that was clicked; the inactive
    /// and over states draw an overlay and return false without creating a button.
    /// </summary>
    private bool DisplayIcon(Rect rect, Texture icon, bool inactive, bool over)
    {

        int enable = 0;

        Texture _icon = IngameAssets.EmptyIcon[enable];

        // Swaps in the pushed background while the left mouse button is held over the slot; the y
        // value is flipped as in OnGUI.
        if (rect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
        {
            if (Input.GetMouseButton(0))
            {
                _icon = IngameAssets.PushedIcon[enable];
            }
        }

        Rect rectIcon = new Rect(rect.x + rect.width * 0.25f, rect.y + rect.height * 0.2f, rect.width * 0.5f, rect.height * 0.5f);

        if (inactive)
        {
            GUI.DrawTexture(rect, _icon);
            GUI.DrawTexture(rectIcon, icon);
            GUI.DrawTexture(rect, IngameAssets.InactiveIcon[enable]);
            return false;
        }
        else if (over)
        {
            GUI.DrawTexture(rect, _icon);
            GUI.DrawTexture(rectIcon, icon);
            GUI.DrawTexture(rect, IngameAssets.HoverIcon[enable]);
            return false;

        }
        // The same dirt pulse as in DisplayDragIcon, here applied to the clean category's bar
        // button.
        if (icon == IngameAssets.CleanAlone && GameManager.Instance.CurrentPlayer._dirtPercentage >= 0.7f)
        {
            GUI.DrawTexture(rect, _icon);
            GUI.color = new Color(0.5f, 0f, 0f, _dirtIcon / (50f));
            GUI.DrawTexture(rect, _icon);
            GUI.color = Color.white;


            GUI.DrawTexture(rectIcon, icon);
            GUI.color = new Color(0.5f, 0f, 0f, _dirtIcon / (50f));
            GUI.DrawTexture(rectIcon, icon);
            GUI.color = Color.white;
        }
        else
        {
            GUI.DrawTexture(rect, _icon);
            GUI.DrawTexture(rectIcon, icon);
        }

        // The invisible button is drawn last, on top of the textures, and only its click result is
        // used.
        return GUI.Button(rect, string.Empty, Skin.GetStyle("EmptyIcon"));
    }

    private GUIStyle _NumberPositive;
    private GUIStyle _NumberNull;

	public bool iconDirtDisplayPlus = true;

    /// <summary>
    /// Positive counts use the normal background with white text; a count of 0 uses the hover
    /// background with blue-grey text.
    /// </summary>
    private void DisplayNumberStock(Rect rect, int numberToDisplay)
    {
        if (numberToDisplay > 0)
        {
            GUI.DrawTexture(rect, Skin.GetStyle("Background").normal.background);
            // The text area is cut to 94% of the height before the label is drawn.
            rect = new Rect(rect.x, rect.y, rect.width, rect.height * 0.94f);
            DrawOutline(rect, "x " + numberToDisplay, _NumberPositive, Color.black, Color.white, 2f);

        }
        else
        {
            GUI.DrawTexture(rect, Skin.GetStyle("Background").hover.background);
            rect = new Rect(rect.x, rect.y, rect.width, rect.height * 0.94f);
            DrawOutline(rect, "x " + numberToDisplay, _NumberNull, Color.black, new Color(179f / 255f, 193f / 255f, 205f / 255f), 2f);
        }
    }

    /// <summary>
    /// Fakes an outline by drawing the text four times in outColor, shifted half of size left,
    /// right, up and down, then once more at the center in inColor.
    /// </summary>
    void DrawOutline(Rect rect, string text, GUIStyle style, Color outColor, Color inColor, float size)
    {
        float halfSize = size * 0.5f;
        GUIStyle outGUIStyle = new GUIStyle(style);

        Color backgroundColor = GUI.color;



        // The paired shifts cancel out (x - 1, + 2, - 1 for size 2), so the final label lands on
        // the original rect. The style is changed in place and ends with inColor as its text
        // color.
        style.normal.textColor = outColor;
        GUI.color = outColor;
        // - size / 2
        rect.x -= halfSize;
        GUI.Label(rect, text, style);


        // + size
        rect.x += size;
        GUI.Label(rect, text, style);
        // - size / 2
        rect.x -= halfSize;

        // - size / 2
        rect.y -= halfSize;
        GUI.Label(rect, text, style);
        // + size
        rect.y += size;
        GUI.Label(rect, text, style);
        // - size / 2
        rect.y -= halfSize;

        style.normal.textColor = inColor;
        GUI.color = backgroundColor;
        GUI.Label(rect, text, style);

        style = outGUIStyle;

    }



    /// <summary>
    /// Unpauses only when a menu exists. _currentMenu is then cleared in every case, using Unity's
    /// null check that also treats destroyed components as null.
    /// </summary>
    public void CloseCurrentMenu()
    {
        if (this._currentMenu)
        {
            Camera.main.GetComponent<CameraController>().forceFocusEvenPause = false;
            GameManager.Instance.IsPaused = false;
            Object.Destroy(this._currentMenu);
        }
        this._currentMenu = null;
    }

    /// <summary>
    /// Ends a drag. This removes the cursor texture, which also stops the arrow coroutine, and
    /// resets the player's drag fields to -1.
    /// </summary>
    public void ResetDraggedItem()
    {
        this.DraggedIconCounter = 0f;
        this._draggedTexture = null;
        GameManager.Instance.CurrentPlayer.DraggedType = -1;
        GameManager.Instance.CurrentPlayer.DraggedCategory = -1;
    }


    /// <summary>
    /// Callback for a yes/no prompt: yes saves the player and loads the "Farm_intro" scene; either
    /// answer unpauses the game.
    /// </summary>
    void onQuitYesNoConfirmation(bool answer, string text)
    {
        if (answer)
        {
            GameManager.Instance.IsPaused = false;
            SaveManager.Instance.SavePlayer();
            GameManager.Instance.LoadScene("Farm_intro");
        }
        else
        {
            GameManager.Instance.IsPaused = false;
        }
    }


    /// <summary>
    /// Opens the fair (0) or shop (1) directly, passing index through as the item to focus on, then
    /// does the same swap as the end of OnGUI. Other values only pause the game and run the swap
    /// with whatever is in menu.
    /// </summary>
    public void OpenMenu(int numberMenu, int index, bool isBuilding = true)
    {
        GameManager.Instance.IsPaused = true;
        switch (numberMenu)
        {
            case 0:

                menu = this.gameObject.AddComponent<FairMenu>();
                // FindObjectOfType returns one active FairMenu in the scene, which need not be the
                // component just added if another exists.
                FairMenu fairMenu = FindObjectOfType(typeof(FairMenu)) as FairMenu;
                if (fairMenu != null)
                    fairMenu.forceIndex = index;
                break;
            case 1:
                menu = this.gameObject.AddComponent<ShopMenu>();
                ShopMenu shopMenu = FindObjectOfType(typeof(ShopMenu)) as ShopMenu;
                if (shopMenu != null)
                {
                    // isBuilding chooses whether index focuses a building or a food/medicine entry
                    // in the shop.
                    if (isBuilding)
                        shopMenu.buildingToFocusOnStart = index;
                    else
                        shopMenu.foodMedecineToFocusOnStart = index;
                }
                break;
        }

        if (this._currentMenu)
        {
            // destroy current menu
            Object.Destroy(this._currentMenu);
        }
        _disappearButtonScale = 1f;
        this.currentButtonClicked = -1;
        this._currentMenu = menu;
        openMenu = false;
    }

    /// <summary>
    /// Coroutine that runs moveNumberTotal + 1 sweeps, since move counts from 0 up to
    /// moveNumberTotal inclusive (5 by default), each lasting timeOneAnimation seconds. It stops
    /// early once the drag ends.
    /// </summary>
    public IEnumerator DisplayMovingArrowAroundCursor(int moveNumberTotal = 4, float timeOneAnimation = .5f)
    {
        float xGap = 0f;
        float maxGap = Screen.width / 30f;

        // The arrow size works out to about 0.064 of the screen height, for example 51 on an
        // 800-pixel-high screen.
        float draggedTextureSize = Screen.height * 0.2f * 0.585f * 0.55f;


        int move = 0;
        float timeCurrentAnimation = 0f;
        while (move <= moveNumberTotal && _draggedTexture)
        {
            xGap = 0f;
            while (timeCurrentAnimation < timeOneAnimation && _draggedTexture)
            {

                timeCurrentAnimation += Time.deltaTime;
                // xGap rises linearly to maxGap at half time and falls back to 0 at the end. With
                // the defaults and a 1280-pixel-wide screen, the peak is about 42.7 at 0.25 s.
                if (timeCurrentAnimation < timeOneAnimation / 2f)
                {
                    xGap = maxGap * (timeCurrentAnimation / timeOneAnimation) * 2f;
                }
                else
                {
                    xGap = maxGap * (1f - (timeCurrentAnimation) / timeOneAnimation) * 2f;
                }
				// The right arrow starts half an arrow to the right of the cursor and the left
				// arrow 2.25 arrows to its left; both move right by xGap together.
				Rect ArrowRectRight = new Rect(Input.mousePosition.x + draggedTextureSize * 0.5f + xGap, Screen.height - Input.mousePosition.y - draggedTextureSize * 0.5f ,
                        draggedTextureSize, draggedTextureSize);
				GUI.DrawTexture(ArrowRectRight, IngameAssets.RightArrow);
				Rect ArrowRectLeft = new Rect(Input.mousePosition.x - draggedTextureSize * 0.5f * 4.5f + xGap, Screen.height - Input.mousePosition.y - draggedTextureSize * 0.5f,
				                               draggedTextureSize, draggedTextureSize);
				GUI.DrawTexture(ArrowRectLeft, IngameAssets.LeftArrow);


                yield return new WaitForEndOfFrame();
            }
            timeCurrentAnimation = 0f;
			// After each sweep the arrows are drawn once more at the last xGap before the next
			// sweep starts.
			Rect ArrowRectRight2 = new Rect(Input.mousePosition.x + draggedTextureSize * 0.5f + xGap, Screen.height - Input.mousePosition.y - draggedTextureSize * 0.5f,
			                                draggedTextureSize, draggedTextureSize);
			GUI.DrawTexture(ArrowRectRight2, IngameAssets.RightArrow);
			Rect ArrowRectLeft2 = new Rect(Input.mousePosition.x - draggedTextureSize * 0.5f * 4.5f + xGap, Screen.height - Input.mousePosition.y - draggedTextureSize * 0.5f,
			                               draggedTextureSize, draggedTextureSize);
			GUI.DrawTexture(ArrowRectLeft2, IngameAssets.LeftArrow);
            move++;
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Coroutine that draws a production icon falling onto the shop slot and fading out over
    /// _displayIconTimeTotal seconds.
    /// </summary>
    public IEnumerator DisplayProductionToShop(int prodIconNumber, float _displayIconTimeTotal = .5f)
    {
        float displayIconBottomBarTime = _displayIconTimeTotal;
        float _guiRatioHeight = 0.1f * Screen.height;
        while (displayIconBottomBarTime >= 0)
        {
            displayIconBottomBarTime -= Time.deltaTime;
            // x is the shop slot (slot 4) plus a tenth of the icon size; the icon size here is 10%
            // of the screen height, not the bar's own icon size.
            Vector2 ShopCenterPosition = new Vector2(FirstButtonX + ButtonHorizontalSpace * 4f + (_guiRatioHeight) / 10f, FirstButtonY);
            float iconProdY = ShopCenterPosition.y - _guiRatioHeight * 2f;
            // With t as the time left, y = FirstButtonY - size * (t / total). The icon starts one
            // icon height above the bar and lands on its top edge when t reaches 0.
            iconProdY += _guiRatioHeight * (2f - displayIconBottomBarTime / _displayIconTimeTotal);
            GUI.depth = 0;
            Color tmpColor = GUI.color;
            // The alpha t / (0.6 * total) stays above 1 for the first 40% of the time and then
            // falls to 0, so the fade happens only at the end.
            GUI.color = new Color(1f, 1f, 1f, displayIconBottomBarTime / (_displayIconTimeTotal * 0.6f));
            GUI.DrawTexture(new Rect(ShopCenterPosition.x, iconProdY, _guiRatioHeight, _guiRatioHeight), IngameAssets.ProductionTextures[prodIconNumber]);
            GUI.color = tmpColor;
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Uses Unity's overloaded null check, so a menu that has been destroyed counts as closed.
    /// </summary>
    public bool IsAMenuOpen()
    {
        if (this._currentMenu != null)
            return true;
        return false;
    }
}
