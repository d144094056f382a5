using System;
using System.Collections.Generic;
using UnityEngine;

///--------------------------------------------------------------------------------
/// <summary>
/// The farm of the current profile, a component of the Farm scene reached as
/// GameManager.Instance.CurrentPlayer. It registers itself in Awake, so SaveManager fills it before
/// any other Start reads it; Init makes a new farm instead. Update runs the clock, the animals, the
/// events and the goals, and takes the drop of what the bottom bar lets the player drag.
/// </summary>
public class Player : MonoBehaviour
{
    //Scene links
    public Inventory Inventory;
    public BottomBar BottomBar;
    public TopBar TopBar;
    public AnimalSwitcher AnimalSwitcher;
    public ProductionIcon ProdIcon;
    public Music MusicManager;
    public IngameAssets IngameAssets;
    public Camera TutoCamera;
    public GameObject TutoPlan;

    //Profile
    public string PlayerName = string.Empty;
    public bool RealTime; //< this farm's time mode (GameManager.RegisterPlayer)
    public bool ResetTime; //< the farm was saved in the other time mode: InitEvent converts the events
    public int currentMoney;
    public int XP;
    public int currentXPLevel = 1; //< index in XPLevels of the next threshold; the level shown is one less
    public List<int> XPLevels = new List<int>() { 0, 100, 250, 500, 1000, 2000, 3500, 5500, 8000, 12000, 17000, 25000, 35000, 50000 };

    //Calendar: 3 days a month in the game calendar, the real date when RealTime
    public int currentYear = 2013;
    public int currentMonth = 1;
    public int currentDay = 1;
    public float currentHour = 8f;
    public int currentMinutes;
    public int currentSeconds;
    public Datas.Seasons CurrentSeason = Datas.Seasons.Dry;

    //Events, by EventManager's event number
    public bool EventUpdate; //< true once the event lists are set
    public List<DateTime?> EventsActiveDate = new List<DateTime?>();
    public List<int> EventsDayLeft = new List<int>();

    //Goals and statistics
    public List<int> ObjectivesStatus = new List<int>(); //< by goal: 0 not offered, 1 active, 2 done
    public bool allObjectivesDone;
    public List<int> ProductionRecolted = new List<int>(); //< by production type

    //Guide messages, by Datas.DidacticielMessage index
    public List<int> DidacticielMessagesDisplayed = new List<int>();
    public List<int> DidacticielMessagesMaxDisplay = new List<int>() { 3, 3, 1, 1, 1, 1, 1, 1, 1, 1, 2, 1, 1, 1, 3, 3, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
    public float timerDidacticielDisplayMessage; //< seconds since the last message
    public float intervallBetweenDidacticielMessage = 60f;
    public bool LastMessageIsGoodFarm;

    //Prices by season, and their factors in percent (100 = the base price); the factors start
    //again at 100 on every load, since buildings and running events apply theirs again
    public List<int> ItemPricesDry = new List<int>() { 10, 6, 8, 30, 30, 30 }; //< Inventory.Consumables
    public List<int> ItemPricesWet = new List<int>() { 12, 5, 10, 35, 35, 35 };
    public List<int> ItemPricesFactors = new List<int>() { 100, 100, 100, 100, 100, 100 };
    public List<int> BonusItemPricesDry = new List<int>() { 40, 40, 40, 80, 100 }; //< Inventory.ConsumablesBonus
    public List<int> BonusItemPricesWet = new List<int>() { 45, 35, 45, 90, 110 };
    public List<int> BonusItemPricesFactor = new List<int>() { 100, 100, 100, 100, 100 };
    public List<int> ProductionPricesDry = new List<int>() { 15, 10, 20, 40, 30 }; //< Inventory.Production
    public List<int> ProductionPricesWet = new List<int>() { 12, 12, 25, 45, 35 };
    public List<int> ProductionPricesFactor = new List<int>() { 100, 100, 100, 100, 100 };
    public List<int> AnimalPricesDry = new List<int>() { 100, 150, 200, 250, 400, 300, 500, 800, 600, 1000, 1000, 500 }; //< by Animal.Type
    public List<int> AnimalPricesWet = new List<int>() { 110, 140, 220, 240, 420, 320, 480, 850, 650, 1100, 1000, 500 };
    public List<int> AnimalPricesFactor = new List<int>() { 100, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100 };
    public List<int> AnimalSellPricesDry = new List<int>() { 50, 80, 100, 125, 200, 160, 250, 400, 320, 500, 500, 250 };
    public List<int> AnimalSellPricesWet = new List<int>() { 55, 75, 110, 120, 210, 170, 240, 420, 340, 550, 500, 250 };
    public List<int> AnimalSellPricesFactor = new List<int>() { 100, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100 };
    public List<int> BuildingPricesDry = new List<int>() { 300, 500, 400, 600, 700, 800, 1000, 1200, 1500, 2000, 1000, 1000, 1000, 1000, 1000, 1000, 1000, 1000 }; //< by Datas.Buildings
    public List<int> BuildingPricesWet = new List<int>() { 350, 450, 450, 650, 650, 850, 950, 1300, 1400, 2100, 1000, 1000, 1000, 1000, 1000, 1000, 1000, 1000 };
    /// <summary>
    /// Percent of the production period by Animal.Type (Animal.DoHourlyCheck): lower is faster.
    /// </summary>
    public List<int> AnimalFactorProduction = new List<int>() { 100, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100 };

    //Limits
    public int maxItemNumber = 100; //< all the items of the stock together, twice that with the hangar
    public List<int> MaxAnimalWithoutBuilduing = new List<int>() { 3, 2, 2, 2, 2, 2, 2, 2, 2, 2, 1, 1 }; //< by Animal.Type
    public int MaxAnimalWithoutThrough = 6;

    //Farm
    public float _dirtPercentage; //< 0 clean to 1; 0.7 and above is a dirty farm
    public int DraggedCategory = -1; //< 0 food, 1 cleaning, 2 medicine, -1 nothing (BottomBar)
    public int DraggedType = -1; //< the item in its category, -1 nothing
    public bool firstTimeClean = true;
    public bool firstTimeWash = true;
    public bool isSwitching;
    public bool PlayStartAnim; //< the start camera move is still to play (LoadingScreen)

    private const float GameHoursPerSecond = 0.1f; //< at x1 a game day lasts 4 minutes
    private const float DirtPeriod = 3f; //< game hours between two AddDirt
    private const float SickTime = 180f; //< real seconds a sick animal lives untreated
    private bool _newFarm;
    private float _dirtHours;
    private Objectives _objectives;
    private Farmer _farmer;

    void Awake()
    {
        // AnimalManager outlives the scene: it starts empty for this farm.
        AnimalManager animalManager = AnimalManager.Instance;
        animalManager.animals.Clear();
        animalManager.animalsToKill.Clear();
        animalManager.SelectedAnimal = null;
        animalManager.numberAnimalCured = 0;
        animalManager.animalsSold = new List<int>(new int[Datas.AnimalNames.Count]);
        animalManager.animalsSoldLevel3 = new List<int>(new int[Datas.AnimalNames.Count]);
        animalManager.colorBonus = false;
        _farmer = FindObjectOfType(typeof(Farmer)) as Farmer;

        // Loads the farm, or calls Init for a new one.
        GameManager.Instance.RegisterPlayer(this);
        if (!_newFarm)
        {
            if (ResetTime)
            {
                if (RealTime)
                {
                    SetDate(DateTime.Now);
                }
                else
                {
                    currentDay = Mathf.Min(3, (currentDay - 1) / 10 + 1);
                }
            }
            EventManager.Instance.InitEvent();
            ResetTime = false;
        }
        _objectives = FindObjectOfType(typeof(Objectives)) as Objectives;
        _objectives.Init();
    }

    /// <summary>
    /// A new farm: the calendar, money and stock of a start, one Compso, the intro tutorial and the
    /// first newspaper event.
    /// </summary>
    public void Init()
    {
        _newFarm = true;
        EventsActiveDate = new List<DateTime?>(new DateTime?[Datas.EventTitles.Count]);
        EventsDayLeft = new List<int>(new int[Datas.EventTitles.Count]);
        ObjectivesStatus = new List<int>(new int[Datas.BonusDescriptions.Count]);
        DidacticielMessagesDisplayed = new List<int>(new int[Datas.DidacticielMessage.Count]);
        ProductionRecolted = new List<int>(new int[Datas.ProductionNames.Count]);

        // RealTime is set by RegisterPlayer after this call.
        if (GameManager.Instance.RealTimeGame)
        {
            SetDate(DateTime.Now);
        }
        UpdateSeason();
        currentMoney = 500;
        XP = 0;
        currentXPLevel = 1;
        Inventory.Consumables = new List<int>() { 10, 10, 10, 2, 2, 2 };

        // The intro tutorial feeds and washes animals[0].
        AnimalManager.Instance.addAnimal(Animal.Type.Compso, LocalizationManager.Instance.GetString(Datas.AnimalDefaultNames[0]), 1, 0);
        MenuManager.Instance.OpenTutorialWindow(LocalizationManager.Instance.GetString(Datas.texts[0]), 0, false, 2, true);
        EventManager.Instance.FirstTimeEvent();
        EventUpdate = true;
        PlayStartAnim = true;
    }

    void Update()
    {
        if (DraggedType >= 0 && Input.GetMouseButtonUp(0))
        {
            if (!GameManager.Instance.IsPaused)
            {
                DropDraggedItem();
            }
            BottomBar.ResetDraggedItem();
        }
        if (GameManager.Instance.IsPaused)
        {
            return;
        }

        float hoursElapsed;
        if (RealTime)
        {
            // Every day passed since the last frame (or the save) is a day for the events.
            DateTime now = DateTime.Now;
            DateTime day = new DateTime(currentYear, currentMonth, currentDay);
            while (day < now.Date)
            {
                day = day.AddDays(1);
                SetDate(day);
                NewDay();
            }
            SetDate(now);
            hoursElapsed = Time.deltaTime / 3600f;
        }
        else
        {
            hoursElapsed = Time.deltaTime * GameManager.Instance.TimeMultiplicator * GameHoursPerSecond;
            currentHour += hoursElapsed;
            while (currentHour >= 24f)
            {
                currentHour -= 24f;
                currentDay++;
                if (currentDay > 3)
                {
                    currentDay = 1;
                    currentMonth++;
                    if (currentMonth > 12)
                    {
                        currentMonth = 1;
                        currentYear++;
                    }
                }
                NewDay();
            }
            currentMinutes = (int)((currentHour - (int)currentHour) * 60f);
            currentSeconds = (int)((currentHour * 60f - (int)(currentHour * 60f)) * 60f);
        }

        // By index: a TrexGirl may add a baby to the list during its update.
        List<Animal> animals = AnimalManager.Instance.animals;
        for (int i = 0; i < animals.Count; i++)
        {
            animals[i].UpdateAnimal(hoursElapsed);
        }
        List<Animal> animalsToKill = AnimalManager.Instance.animalsToKill;
        while (animalsToKill.Count > 0)
        {
            Animal animal = animalsToKill[0];
            animalsToKill.RemoveAll(a => a == animal);
            AnimalManager.Instance.AnimalLeave(animal);
        }
        AnimalManager.Instance.displayWarning = animals.Exists(a => a.food <= 30 || a.happiness <= 30 || a.sickness != Animal.Sickness.Healthy);

        _dirtHours += hoursElapsed;
        if (_dirtHours >= DirtPeriod)
        {
            _dirtHours = 0f;
            AddDirt();
        }
        timerDidacticielDisplayMessage += Time.deltaTime;
        _objectives.UpdateObjectives();
    }

    /// <summary>
    /// The new day's season and events, and now and then a healthy animal falls ill.
    /// </summary>
    private void NewDay()
    {
        UpdateSeason();
        EventManager.Instance.UpdateEvents();

        List<Animal> healthy = AnimalManager.Instance.animals.FindAll(a => a._isInititialized && a.sickness == Animal.Sickness.Healthy && !a.IsSpecial && !a.Vaccinated);
        if (healthy.Count > 0 && !MenuManager.Instance.IsplayingIntroTuto && UnityEngine.Random.Range(0, 3) == 0)
        {
            Animal animal = healthy[UnityEngine.Random.Range(0, healthy.Count)];
            animal.sickness = (Animal.Sickness)UnityEngine.Random.Range(1, 4);
            animal.SickCounter = SickTime;
            animal.HasContaminated = false;
            animal.DiseaseDisplay((int)animal.sickness);
        }
    }

    private void SetDate(DateTime date)
    {
        currentYear = date.Year;
        currentMonth = date.Month;
        currentDay = date.Day;
        currentHour = date.Hour + date.Minute / 60f + date.Second / 3600f;
        currentMinutes = date.Minute;
        currentSeconds = date.Second;
    }

    /// <summary>
    /// The dragged item goes to the animal under the finger (food, brush, medicine), or the broom
    /// to the ground under it.
    /// </summary>
    private void DropDraggedItem()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (DraggedCategory == 1 && DraggedType == 1)
        {
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << 11))
            {
                _dirtPercentage = Mathf.Max(0f, _dirtPercentage - 0.25f);
            }
            return;
        }

        // Anything above the ground (layer 11): an animal's collider.
        Animal animal = null;
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, ~(1 << 11)))
        {
            animal = hit.transform.GetComponent<Animal>();
        }
        if (animal == null)
        {
            return;
        }

        if (DraggedCategory == 0)
        {
            animal.Feed(DraggedType);
        }
        else if (DraggedCategory == 1)
        {
            animal.Wash(100f);
        }
        else if (DraggedCategory == 2)
        {
            // Cure takes nothing from the stock. A medicine acts, and goes, when it is the vaccine
            // (any animal) or a sick animal's own.
            int medicines = Inventory.Consumables.Count - Datas.numberFoods;
            if (DraggedType == medicines || (DraggedType == (int)animal.foodType && animal.sickness != Animal.Sickness.Healthy))
            {
                animal.Cure(DraggedType);
                if (DraggedType < medicines)
                {
                    Inventory.Consumables[Datas.numberFoods + DraggedType]--;
                }
                else
                {
                    Inventory.ConsumablesBonus[Datas.numberFoodsBonus + DraggedType - medicines]--;
                }
            }
        }
    }

    /// <summary>
    /// Moves the money with TopBar's count-up and coins.
    /// </summary>
    public void ChangeMoney(int amount)
    {
        TopBar._changeMoneyToDisplayStart = TopBar._changeMoneyToDisplay;
        currentMoney += amount;
        TopBar._changeMoneyToDisplaySign = currentMoney > TopBar._changeMoneyToDisplay ? 1 : -1;
        TopBar.CoinsFx(amount);
    }

    public void AddXP(int amount)
    {
        XP += amount;
        while (currentXPLevel < XPLevels.Count && XP >= XPLevels[currentXPLevel])
        {
            currentXPLevel++;
        }
    }

    /// <summary>
    /// Months 1 to 6 are the dry season, 7 to 12 the wet one.
    /// </summary>
    public void UpdateSeason()
    {
        CurrentSeason = currentMonth <= 6 ? Datas.Seasons.Dry : Datas.Seasons.Wet;
    }

    /// <summary>
    /// Day is 5 to 19 in the dry season and 7 to 18 otherwise, as NightChanger shades it.
    /// </summary>
    public bool isNight()
    {
        if (CurrentSeason == Datas.Seasons.Dry)
        {
            return currentHour < 5f || currentHour >= 19f;
        }
        return currentHour < 7f || currentHour >= 18f;
    }

    public void AddDirt()
    {
        _dirtPercentage = Mathf.Min(1f, _dirtPercentage + 0.05f);
    }

    public void RotateNewspaper(int eventNumber)
    {
        StartCoroutine(EventManager.Instance.RotateMessage(eventNumber));
    }

    public void WaitToDisplayEvent(int eventNumber)
    {
        StartCoroutine(EventManager.Instance.WaitToDisplayMessage(eventNumber));
    }

    /// <summary>
    /// The guide: TutoCamera and TutoPlan, and the farmer (or his wife) playing the mood
    /// animToDisplay numberAnimationToPlay times before idling.
    /// </summary>
    public void ShowTutoCharacter(bool show, bool isLady, int animToDisplay, int numberAnimationToPlay)
    {
        TutoCamera.enabled = show;
        TutoPlan.SetActive(show);
        _farmer.inactive = !show;
        if (show)
        {
            _farmer.isFarmer = !isLady;
            _farmer.firstTime = true;
            _farmer.currentAnim.Clear();
            for (int i = 0; i < numberAnimationToPlay; i++)
            {
                _farmer.currentAnim.Add(animToDisplay);
            }
        }
    }

    /// <summary>
    /// IngameAssets.FXRender[fxNumber] in front of the main camera: 5 the win, 6 a goal done.
    /// </summary>
    public void DisplayFX(int fxNumber)
    {
        Transform view = Camera.main.transform;
        GameObject effect = Instantiate(IngameAssets.FXRender[fxNumber], view.position + view.forward * 5f, Quaternion.identity) as GameObject;
        Destroy(effect, 5f);
    }

    /// <summary>
    /// Plays the main camera's start move (its default clip).
    /// </summary>
    public void launchCameraAnim()
    {
        Camera.main.animation.Play();
        PlayStartAnim = false;
    }
}
