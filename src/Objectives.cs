/*
 * Runs the game's goal system: a catalogue of 56 objectives, each paired with an unlock rule at
 * the same index, and three slots, one per ObjectiveTypes value Animals, Buildings and
 * Productions, for the objectives being worked on. Init builds both catalogues, re-applies saved
 * reward flags and refills the slots from the player's ObjectivesStatus, where 1 marks accepted
 * and 2 completed. Each UpdateObjectives call grades and rewards active slots. For empty slots it
 * unlocks objectives whose conditions hold and, after cooldowns, offers one in a pausing dialog.
 * The answer reaches the waiting askUserObjective coroutine through flags set by
 * onConfirmationYesNo.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class Objectives : MonoBehaviour {
	#region attributes
	/// <summary>
	/// One catalogue entry. TypeToAchieve, SubTypeToAchieve, NumberToAchieve, Happy and Full are
	/// parallel lists read at the same index i, and every listed requirement must hold at once.
	/// When TypeToAchieve is null the objective is graded by a hand-written method chosen by its
	/// number, and only NumberToAchieve[0] is read, for the progress text.
	/// </summary>
	private struct Objective{
		/// <summary>
		/// Decides which of the three slots the objective occupies; its int value is the index into
		/// activeObjectives.
		/// </summary>
		public ObjectiveTypes ObjectiveType;
		public List<ObjectiveTypes> TypeToAchieve;
		public List<int> SubTypeToAchieve;
		/// <summary>
		/// Target count per requirement. A Buildings requirement does not read it, because that
		/// check only tests that the building exists. On an objective with null TypeToAchieve, a
		/// value of -1 makes the progress text use a live total as the denominator.
		/// </summary>
		public List<int> NumberToAchieve;
        /// <summary>
        /// Minimum happiness each counted animal needs, per Animals requirement; 0 means no
        /// happiness test. It must be non-null whenever TypeToAchieve holds an Animals entry,
        /// because the check reads it for every such entry.
        /// </summary>
        public List<int> Happy;
        /// <summary>
        /// Same as Happy, but tested against each animal's food value.
        /// </summary>
        public List<int> Full;
		/// <summary>
		/// Experience granted by UpdateObjectives when the objective completes; it is also
		/// formatted into the completion dialog text.
		/// </summary>
		public int rewardXP;
	}
    /// <summary>
    /// Unlock rule for the objective with the same index. A typed rule compares one counter with
    /// NumberToAchieve, while a None rule is decided by a hand-written ConditionObjectiveN method
    /// picked by index.
    /// </summary>
    private struct ConditionObjective{
        public ObjectiveTypes TypeToAchieve;
        public int SubTypeToAchieve;
        public int NumberToAchieve;
        /// <summary>
        /// Set when the player declines the offer. The objective is not offered again until
        /// UpdateObjectives clears this stamp, SecondsToWaitIfObjectiveDeclined seconds later.
        /// </summary>
        public System.Nullable<System.DateTime> TimeRefuse;
        /// <summary>
        /// Short delay stamp. It is set when the objective unlocks and again after every offer,
        /// acceptance or completion, then cleared after SecondsToWaitBeforeObjectiveDisplay
        /// seconds. An objective is offered only while both stamps are null.
        /// </summary>
        public System.Nullable<System.DateTime> TimeIsActivable;
    }
    /// <summary>
    /// Objective catalogue. A position in this list is the objective number used by
    /// ObjectivesStatus, the condition list, Datas.BonusDescriptions and every switch on
    /// objectiveNumber, so entries may only be appended.
    /// </summary>
    private List<Objective> ListObjectives = new List<Objective>();
    /// <summary>
    /// Unlock rules, kept index-aligned with ListObjectives: condition k unlocks objective k.
    /// </summary>
    private List<ConditionObjective> ListConditionObjectives = new List<ConditionObjective>();
    /// <summary>
    /// Number of the objective that UpdateObjectives completed most recently.
    /// </summary>
    public int ObjectiveNumber = 0;
    /// <summary>
    /// Objective number held by each slot, indexed by the int value of ObjectiveTypes (0 Animals, 1
    /// Buildings, 2 Productions); -1 marks an empty slot.
    /// </summary>
    public int[] activeObjectives = new int[3] { -1, -1, -1 };
    /// <summary>
    /// Objective numbers whose unlock rule has been met but which have not been accepted yet.
    /// CheckConditionsObjectives appends to it, and entries leave only when accepted, so a declined
    /// objective stays here and is offered again after its cooldown.
    /// </summary>
    private List<int> ListNextNumberObjectives = new List<int>();
    /// <summary>
    /// Cooldown after a decline: 20 * 60 = 1200 seconds.
    /// </summary>
    public int SecondsToWaitIfObjectiveDeclined = 20 * 60;
    /// <summary>
    /// Delay in seconds between an unlock, offer, acceptance or completion and the next offer.
    /// </summary>
    public int SecondsToWaitBeforeObjectiveDisplay = 10;
    /// <summary>
    /// Scratch copy used to edit a condition. A List of structs returns a copy from its indexer, so
    /// a field cannot be assigned through ListConditionObjectives[i] directly. Each edit copies the
    /// element out, changes it and writes it back.
    /// </summary>
    private ConditionObjective tempConditionObjective;
    /// <summary>
    /// The player's last answer to an offer, read by askUserObjective once activetest is true.
    /// </summary>
    public bool newObj = false;
    /// <summary>
    /// Set by onConfirmationYesNo when an offer dialog is answered; askUserObjective polls it every
    /// frame and resets it.
    /// </summary>
    public bool activetest = false;
    /// <summary>
    /// True while an offer dialog is open. It blocks any further offer in UpdateObjectives until
    /// askUserObjective has handled the answer.
    /// </summary>
    public bool displayObjective = false;
    public bool allObjectivesDone = false;
    /// <summary>
    /// True after a bonus moved the camera. It tells onConfirmation to move the camera back when
    /// the completion dialog closes.
    /// </summary>
    private bool focusBonus = false;
    /// <summary>
    /// Texture source for icons, cached in Start. Methods that build dialogs need Start to have run
    /// first.
    /// </summary>
    private IngameAssets ingameAssets;
    /// <summary>
    /// Camera target position saved by a bonus before it refocuses; onConfirmation returns the
    /// camera to it.
    /// </summary>
    private Vector3 cameraPosition = Vector3.zero;
    /// <summary>
    /// The numeric order matters, because Animals, Buildings and Productions (0, 1, 2) double as
    /// slot indices through casts to int. SellAnimals appears only as a requirement type, and None
    /// marks a hand-written unlock rule.
    /// </summary>
    enum ObjectiveTypes
    {
        Animals,
        Buildings,
        Productions,
        SellAnimals,
        None,
    };
 	#endregion
	#region usefull methods
	// Use this for initialization
	void Start () {
        // Caches the player's asset set, which currentObjectiveIcon and the win dialog read.
        ingameAssets = GameManager.Instance.CurrentPlayer.IngameAssets;
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Initialize the objectives
    /// </summary>
    public void Init()
    {
        // The catalogues are built first because InitCurrentObjective looks up each accepted
        // objective's slot type in ListObjectives. The Fill methods only append, so calling Init a
        // second time would leave each catalogue twice as long.
        FillListObjective();
        FillListConditionObjective();
        // InitBonus re-applies flag rewards from saved statuses; then the slots are rebuilt from
        // status-1 entries.
        InitBonus();
        InitCurrentObjective();
    }

    /// <summary>
    /// Opens the offer dialog for every objective number from 0 to 54 in one call. Each call pauses
    /// the game and hooks onConfirmationYesNo.
    /// </summary>
    public void test()
    {
        for (int i = 0; i < 55; ++i)
        {
            DisplayNewObjectif(i);
        }
    }

    /// <summary>
    /// Add an objective to the list of objectives
    /// </summary>
    /// <param name="ObjectiveType"></param>
    /// <param name="TypeToAchieve"></param>
    /// <param name="SubTypeToAchieve"></param>
    /// <param name="NumberToAchieve"></param>
    /// <param name="rewardXP"></param>
    private void AddObjectives(ObjectiveTypes ObjectiveType, List<ObjectiveTypes> TypeToAchieve, List<int> SubTypeToAchieve, List<int> NumberToAchieve, List<int> Happy, List<int> Full, int rewardXP)
	{
        // The struct keeps the lists by reference. FillListObjective builds fresh lists for each
        // entry, so no two objectives share one.
        Objective tempObjective = new Objective();
        tempObjective.ObjectiveType = ObjectiveType;
        tempObjective.TypeToAchieve = TypeToAchieve;
        tempObjective.SubTypeToAchieve = SubTypeToAchieve;
        tempObjective.NumberToAchieve = NumberToAchieve;
        tempObjective.Happy = Happy;
        tempObjective.Full = Full;
        tempObjective.rewardXP = rewardXP;

        ListObjectives.Add(tempObjective);
	}

    private void AddConditionObjective(ObjectiveTypes TypeToAchieve, int SubTypeToAchieve, int NumberToAchieve)
    {
        // Both stamps start null, so an entry gets its first TimeIsActivable stamp when
        // CheckConditionsObjectives unlocks it.
        ConditionObjective tempConditionObjective = new ConditionObjective();
        tempConditionObjective.TypeToAchieve = TypeToAchieve;
        tempConditionObjective.SubTypeToAchieve = SubTypeToAchieve;
        tempConditionObjective.NumberToAchieve = NumberToAchieve;
        tempConditionObjective.TimeRefuse = null;
        tempConditionObjective.TimeIsActivable = null;

        ListConditionObjectives.Add(tempConditionObjective);
    }

    /// <summary>
    /// Update the objectives
    /// </summary>
    public void UpdateObjectives()
    {
        // Once the win has been recorded on the player, no further grading or offers happen.
        if (GameManager.Instance.CurrentPlayer.allObjectivesDone)
            return;
        // Win test, run before any slot is graded: the count of statuses equal to 2 must be
        // exactly one less than the length of the status list, for example 9 completed in a list
        // of 10. The win is then shown through DisplayObjectifComplete(-1).
        if(GameManager.Instance.CurrentPlayer.ObjectivesStatus.FindAll(x => x == 2).Count ==
            (GameManager.Instance.CurrentPlayer.ObjectivesStatus.Count-1))
        {
            // Recording the win on the player makes every later call return at the first check.
            GameManager.Instance.CurrentPlayer.allObjectivesDone = true;
            GameManager.Instance.CurrentPlayer.DisplayFX(5);
            DisplayObjectifComplete(-1);
        }
        else
        {
            // Slots are handled in order Animals, Buildings, Productions. A slot freed in this
            // pass is refilled only on a later call, because its else branch is skipped here.
            int nextNumberObjective = 0;
            for(int i = 0; i < activeObjectives.Length; ++i)
            {
                if (activeObjectives[i] != -1) {
                    // The slot's objective number indexes both the catalogue and the player's
                    // status list.
                    if(CheckObjectives(ListObjectives[activeObjectives[i]], activeObjectives[i])){
                        // Status 2 keeps the objective out of CheckConditionsObjectives and counts
                        // toward the win test.
                        GameManager.Instance.CurrentPlayer.ObjectivesStatus[activeObjectives[i]] = 2;
                        ObjectiveNumber = activeObjectives[i];
                        // The completion dialog runs first and applies any bonus reward; the XP
                        // follows.
                        DisplayObjectifComplete(ObjectiveNumber);
                        GameManager.Instance.CurrentPlayer.AddXP(ListObjectives[activeObjectives[i]].rewardXP);
                        // Restamps every pending objective, so nothing new is offered for
                        // SecondsToWaitBeforeObjectiveDisplay seconds after a completion.
                        for (int j = 0; j < ListNextNumberObjectives.Count; ++j)
                        {
                            tempConditionObjective = ListConditionObjectives[ListNextNumberObjectives[j]];
                            tempConditionObjective.TimeIsActivable = System.DateTime.Now;
                            ListConditionObjectives[ListNextNumberObjectives[j]] = tempConditionObjective;
                        }
                        // Freeing the slot lets a later call offer the next objective of this
                        // type.
                        activeObjectives[i] = -1;
                    }
                }
                else
                {
                    // Runs once per empty slot, so up to three times per call. The Exists test
                    // inside keeps an objective from being queued twice.
                    CheckConditionsObjectives();
                    nextNumberObjective = 0;
                    if(ListNextNumberObjectives.Count != 0)
                    {
                        for (int j = 0; j < ListNextNumberObjectives.Count; ++j)
                        {
                            // Expired stamps are cleared before the offer scan, so an objective
                            // whose cooldown has just ended can be offered in this same pass.
                            if (ListConditionObjectives[ListNextNumberObjectives[j]].TimeRefuse != null){
                                System.TimeSpan diff = System.DateTime.Now - (System.DateTime)ListConditionObjectives[ListNextNumberObjectives[j]].TimeRefuse;
                                // With the default 1200, an objective declined 1199 seconds ago
                                // still waits; at 1200 seconds its stamp is cleared.
                                if (diff.TotalSeconds >= SecondsToWaitIfObjectiveDeclined)
                                {
                                    tempConditionObjective = ListConditionObjectives[ListNextNumberObjectives[j]];
                                    tempConditionObjective.TimeRefuse = null;
                                    ListConditionObjectives[ListNextNumberObjectives[j]] = tempConditionObjective;
                                }
                            }

                            if (ListConditionObjectives[ListNextNumberObjectives[j]].TimeIsActivable != null)
                            {
                                System.TimeSpan diff = System.DateTime.Now - (System.DateTime)ListConditionObjectives[ListNextNumberObjectives[j]].TimeIsActivable;
                                // With the default of 10, an objective unlocked 10 or more seconds
                                // ago loses its stamp here.
                                if (diff.TotalSeconds >= SecondsToWaitBeforeObjectiveDisplay)
                                {
                                    tempConditionObjective = ListConditionObjectives[ListNextNumberObjectives[j]];
                                    tempConditionObjective.TimeIsActivable = null;
                                    ListConditionObjectives[ListNextNumberObjectives[j]] = tempConditionObjective;
                                }
                            }
                        }
                        // Scans pending objectives in unlock order for ones whose slot type equals
                        // this slot index i. The loop keeps going after an offer because the slot
                        // stays -1 until the answer arrives, but displayObjective then blocks any
                        // second offer.
                        while (activeObjectives[i] == -1 && nextNumberObjective < ListNextNumberObjectives.Count)
                        {
                            if ((int)ListObjectives[ListNextNumberObjectives[nextNumberObjective]].ObjectiveType == i)
                            {
                                // An offer needs both stamps cleared, no offer dialog already
                                // open, an unpaused game and no MenuManager message on screen.
                                if (ListConditionObjectives[ListNextNumberObjectives[nextNumberObjective]].TimeRefuse == null &&
                                    ListConditionObjectives[ListNextNumberObjectives[nextNumberObjective]].TimeIsActivable == null && !displayObjective && !GameManager.Instance.IsPaused && !MenuManager.Instance.MessageDisplayed )
                                {
                                    // DisplayNewObjectif sets displayObjective and pauses the
                                    // game. The coroutine receives the slot and the list position
                                    // nextNumberObjective, not the objective number.
                                    DisplayNewObjectif(ListNextNumberObjectives[nextNumberObjective]);
                                    StartCoroutine(askUserObjective(i,nextNumberObjective));
                                    // Restamps all pending entries, so after this dialog closes
                                    // the next offer waits another
                                    // SecondsToWaitBeforeObjectiveDisplay seconds.
                                    for (int j = 0; j < ListNextNumberObjectives.Count; ++j)
                                    {
                                        tempConditionObjective = ListConditionObjectives[ListNextNumberObjectives[j]];
                                        tempConditionObjective.TimeIsActivable = System.DateTime.Now;
                                        ListConditionObjectives[ListNextNumberObjectives[j]] = tempConditionObjective;
                                    }
                                }
                            }
                            ++nextNumberObjective;
                        }
                    }
                }
                   
            }
        }
    }

    /// <summary>
    /// Waits for the offer dialog's answer, then applies it; i is the slot and j a position in
    /// ListNextNumberObjectives. Elsewhere the list is only appended to, and it shrinks only here,
    /// so j still names the offered objective when the answer comes.
    /// </summary>
    IEnumerator askUserObjective(int i,int j)
    {
        // Polls once per frame until onConfirmationYesNo sets activetest.
        while (!activetest)
        {
            yield return new WaitForEndOfFrame();
        }
        if (newObj)
        {
            // Accepting moves the objective from the pending list into slot i and marks its status
            // 1.
            activeObjectives[i] = ListNextNumberObjectives[j];
            ListNextNumberObjectives.RemoveAt(j);
            GameManager.Instance.CurrentPlayer.ObjectivesStatus[activeObjectives[i]] = 1;
            // Immediate re-check, so an objective already satisfied when accepted completes at
            // once. displayObjective is still true here, so this nested call cannot open another
            // offer.
            UpdateObjectives();
            // Restamps the remaining pending entries to delay the next offer.
            for (int k = 0; k < ListNextNumberObjectives.Count; ++k)
            {
                tempConditionObjective = ListConditionObjectives[ListNextNumberObjectives[k]];
                tempConditionObjective.TimeIsActivable = System.DateTime.Now;
                ListConditionObjectives[ListNextNumberObjectives[k]] = tempConditionObjective;
            }
        }
        else
        {
            // Declining keeps the objective pending but starts the long refusal cooldown.
            tempConditionObjective = ListConditionObjectives[ListNextNumberObjectives[j]];
            tempConditionObjective.TimeRefuse = System.DateTime.Now;
            ListConditionObjectives[ListNextNumberObjectives[j]] = tempConditionObjective;
        }
        // Clearing both flags re-arms the handshake for the next offer.
        activetest = false;
        displayObjective = false;
    }

    /// <summary>
    /// Opens the offer dialog for one objective. It passes the description from
    /// Datas.BonusDescriptions at the same index, three value and target pairs from
    /// currentObjectiveStat, the icon, whether IsBonus holds, and the shop pair from OpenMenuToBuy.
    /// </summary>
    public void DisplayNewObjectif(int objectiveNumber)
    {
        // Set first so UpdateObjectives offers nothing further until askUserObjective clears it.
        displayObjective = true;
        List<string> state = currentObjectiveStat(objectiveNumber);
        
        // The game stays paused until onConfirmationYesNo runs.
        GameManager.Instance.IsPaused = true;
        // OpenMenuToBuy is evaluated twice with the same input, once for each element of its pair.
        ObjectifsWindow win = MenuManager.Instance.OpenObjectiveDialog(LocalizationManager.Instance.GetString(Datas.BonusDescriptions[objectiveNumber]), state[0], state[1], state[2], state[3], state[4], state[5], currentObjectiveIcon(objectiveNumber), true, IsBonus(objectiveNumber), false, OpenMenuToBuy(objectiveNumber)[0], OpenMenuToBuy(objectiveNumber)[1]);
        // The answer goes to onConfirmationYesNo, which wakes askUserObjective.
        win.YesNoButtonClicked += onConfirmationYesNo;
    }

    /// <summary>
    /// Shows the completion dialog and grants any bonus reward. objectiveNumber -1 means the game
    /// is won: it gets the level-up sound, no bonus text and the win message.
    /// </summary>
    public void DisplayObjectifComplete(int objectiveNumber)
    {
        if (IsBonus(objectiveNumber))
        {
            GameManager.Instance.CurrentPlayer.MusicManager.play2DimensionsSound((int)Music.FxSoundTwoDimensions.Bonus);
		}
		else
		{
            GameManager.Instance.CurrentPlayer.MusicManager.play2DimensionsSound((int)Music.FxSoundTwoDimensions.LevelUp);
		}
        
        // Bonus text starts with blank lines so it sits below the XP line. Objectives without a
        // bonus reset it to empty in the default case.
        string bonus = "\n \n";

		// These cases must match IsBonus. Each case adds the reward's localized name and
		// description, then calls the BonusN method that grants it. A number listed in only one of
		// the two places would get the wrong sound or lose its reward.
		switch(objectiveNumber)
		{
		case 0:
			bonus += LocalizationManager.Instance.GetString(LocalizationID.LANG_POPUP_OBJECTIVE_BONUS) + " " + LocalizationManager.Instance.GetString(Datas.ConsumablesBonusNames[4]) + "! \n";
			bonus += LocalizationManager.Instance.GetString(LocalizationID.LANG_BONUS_VACCINE);
			Bonus0();
			break;
		case 13:
			bonus += LocalizationManager.Instance.GetString(LocalizationID.LANG_POPUP_OBJECTIVE_BONUS) + " " + LocalizationManager.Instance.GetString(Datas.BuildingNames[16]) + "! \n";
			bonus += LocalizationManager.Instance.GetString(LocalizationID.LANG_BONUS_COMMUNICATION_STATION);
			Bonus13();
			break;
		case 14:
			bonus += LocalizationManager.Instance.GetString(LocalizationID.LANG_POPUP_OBJECTIVE_BONUS) + " " + LocalizationManager.Instance.GetString(Datas.ConsumablesBonusNames[3]) + "! \n";
			bonus += LocalizationManager.Instance.GetString(LocalizationID.LANG_BONUS_BONE);
			Bonus14();
			break;
		case 15:
			bonus += LocalizationManager.Instance.GetString(LocalizationID.LANG_POPUP_OBJECTIVE_BONUS) + " " + LocalizationManager.Instance.GetString(Datas.BuildingNames[14]) + "! \n";
			bonus += LocalizationManager.Instance.GetString(LocalizationID.LANG_BONUS_LABORATORY);
			Bonus15();
			break;
		case 16:
			bonus += LocalizationManager.Instance.GetString(LocalizationID.LANG_POPUP_OBJECTIVE_BONUS) + " " + LocalizationManager.Instance.GetString(Datas.BuildingNames[10]) + "! \n";
			bonus += LocalizationManager.Instance.GetString(LocalizationID.LANG_BONUS_ZODIAC);
			Bonus16();
			break;
		case 19:
			bonus += LocalizationManager.Instance.GetString(LocalizationID.LANG_POPUP_OBJECTIVE_BONUS) + " " + LocalizationManager.Instance.GetString(Datas.BuildingNames[12]) + "! \n";
			bonus += LocalizationManager.Instance.GetString(LocalizationID.LANG_BONUS_NETSITE);
			Bonus19();
			break;
		case 21:
			bonus += LocalizationManager.Instance.GetString(LocalizationID.LANG_POPUP_OBJECTIVE_BONUS) + " " + LocalizationManager.Instance.GetString(Datas.ConsumablesBonusNames[2]) + "! \n";
			bonus += LocalizationManager.Instance.GetString(LocalizationID.LANG_BONUS_SQUID);
			Bonus21();
			break;
		case 22:
			bonus += LocalizationManager.Instance.GetString(LocalizationID.LANG_POPUP_OBJECTIVE_BONUS) + " " + LocalizationManager.Instance.GetString(Datas.AnimalNames[(int)Animal.Type.TrexGirl]) + "! \n";
			bonus += LocalizationManager.Instance.GetString(LocalizationID.LANG_BONUS_TREX_GIRL);
			Bonus22();
			break;
		case 23:
			bonus += LocalizationManager.Instance.GetString(LocalizationID.LANG_POPUP_OBJECTIVE_BONUS) + " " + LocalizationManager.Instance.GetString(Datas.BuildingNames[11]) + "! \n";
			bonus += LocalizationManager.Instance.GetString(LocalizationID.LANG_BONUS_GHETTO_BLASTER);
			Bonus23();
			break;
		case 24:
			bonus += LocalizationManager.Instance.GetString(LocalizationID.LANG_POPUP_OBJECTIVE_BONUS) + " " + LocalizationManager.Instance.GetString(Datas.BuildingNames[13]) + "! \n";
			bonus += LocalizationManager.Instance.GetString(LocalizationID.LANG_BONUS_VOLCANO);
			Bonus24();
			break;
		case 26:
			bonus += LocalizationManager.Instance.GetString(LocalizationID.LANG_POPUP_OBJECTIVE_BONUS) + " " + LocalizationManager.Instance.GetString(Datas.AnimalNames[(int)Animal.Type.Dog]) + "! \n";
			bonus += LocalizationManager.Instance.GetString(LocalizationID.LANG_BONUS_DOG);
			Bonus26();
			break;
		case 28:
			bonus += LocalizationManager.Instance.GetString(LocalizationID.LANG_POPUP_OBJECTIVE_BONUS) + " " + LocalizationManager.Instance.GetString(Datas.ConsumablesBonusNames[0]) + "! \n";
			bonus += LocalizationManager.Instance.GetString(LocalizationID.LANG_BONUS_BACON);
			Bonus28();
			break;
		case 30:
			bonus += LocalizationManager.Instance.GetString(LocalizationID.LANG_POPUP_OBJECTIVE_BONUS) + " " + LocalizationManager.Instance.GetString(Datas.BuildingNames[17]) + "! \n";
			bonus += LocalizationManager.Instance.GetString(LocalizationID.LANG_BONUS_JEEP);
			Bonus30();
			break;
		case 31:
			bonus += LocalizationManager.Instance.GetString(LocalizationID.LANG_POPUP_OBJECTIVE_BONUS) + " " + LocalizationManager.Instance.GetString(Datas.ConsumablesBonusNames[1]) + "! \n";
			bonus += LocalizationManager.Instance.GetString(LocalizationID.LANG_BONUS_FERN);
			Bonus31();
			break;
		case 34:
			bonus += LocalizationManager.Instance.GetString(LocalizationID.LANG_POPUP_OBJECTIVE_BONUS) + " " + LocalizationManager.Instance.GetString(Datas.BuildingNames[15]) + "! \n";
			bonus += LocalizationManager.Instance.GetString(LocalizationID.LANG_BONUS_ROCK_CARVING);
			Bonus34();
			break;
		case 35:
			bonus += LocalizationManager.Instance.GetString(LocalizationID.LANG_POPUP_OBJECTIVE_BONUS) + " " + LocalizationManager.Instance.GetString(LocalizationID.LANG_EQU_FUNCOLOR) + "! \n";
			bonus += LocalizationManager.Instance.GetString(LocalizationID.LANG_BONUS_FUN_COLORS);
			Bonus35();
			break;
		default:
			bonus = string.Empty;
			break;
		}
		
        // The bonus method above has already run when the game is paused here. Bonuses that move
        // the camera set forceFocusEvenPause, which onConfirmation clears.
        GameManager.Instance.IsPaused = true;

        GameManager.Instance.CurrentPlayer.DisplayFX(6);

        ObjectifsWindow win = null;
        // The -1 branch does not read ListObjectives, so the win needs no catalogue entry.
        if (objectiveNumber == -1)
        {
            win = MenuManager.Instance.OpenObjectiveDialog(LocalizationManager.Instance.GetString(LocalizationID.LANG_TITLE_WIN) + "\n \n" + LocalizationManager.Instance.GetString(LocalizationID.LANG_MESSAGE_WIN),
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                ingameAssets.Win,
                false, false, true, -1, -1);

            // onConfirmation matters only when a bonus moved the camera.
            win.YesNoButtonClicked += onConfirmation;
        }
        else
        {
            // LANG_POPUP_OBJECTIVE_COMPLETE is formatted with the reward XP as its first argument,
            // and the bonus text is appended after it.
            win = MenuManager.Instance.OpenObjectiveDialog(string.Format(LocalizationManager.Instance.GetString(LocalizationID.LANG_POPUP_OBJECTIVE_COMPLETE), ListObjectives[objectiveNumber].rewardXP) + bonus,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                currentObjectiveIcon(objectiveNumber),
                false, IsBonus(objectiveNumber), true, -1, -1);

            win.YesNoButtonClicked += onConfirmation;
        }
    }

    /// <summary>
    /// Answer callback for offer dialogs. Either answer sets activetest so askUserObjective stops
    /// waiting, while newObj carries which answer was given. It also lifts the pause set by
    /// DisplayNewObjectif.
    /// </summary>
    public void onConfirmationYesNo(bool answer, string text)
    {
        if(answer)
        {
            newObj = true;
            activetest = true;
        }
        else
        {
            newObj = false;
            activetest = true;
        }

        GameManager.Instance.IsPaused = false;
    }

    /// <summary>
    /// Fixed list of the 16 objective numbers that grant a reward besides XP. It must match the
    /// cases in DisplayObjectifComplete; -1 is not in it, so the win plays the level-up sound.
    /// </summary>
    public bool IsBonus(int objectiveNumber)
    {
        if(objectiveNumber == 0 || objectiveNumber == 13 || objectiveNumber == 14 || objectiveNumber == 15 || objectiveNumber == 16 || objectiveNumber == 19 || objectiveNumber == 21 
            || objectiveNumber == 22 || objectiveNumber == 23 || objectiveNumber == 24 || objectiveNumber == 26 || objectiveNumber == 28 || objectiveNumber == 30 || objectiveNumber == 31
            || objectiveNumber == 34 || objectiveNumber == 35)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Check if the current objective is complete
    /// </summary>
    /// <param name="objectiveToTest"></param>
    /// <returns></returns>
    private bool CheckObjectives(Objective objectiveToTest, int objectiveNumber)
	{
        // With explicit requirements every entry must pass, and one failure keeps isGood false for
        // the rest of the loop. With none, the hand-written check for objectiveNumber decides.
        bool isGood = true;
        if(objectiveToTest.TypeToAchieve != null)
        {
            for (int i = 0; i < objectiveToTest.TypeToAchieve.Count; ++i)
            {
                switch (objectiveToTest.TypeToAchieve[i])
                {
                    case ObjectiveTypes.Animals:
                        // First test: enough animals of this subtype exist at all.
                        if (AnimalManager.Instance.animals.FindAll(x => (int)x.type == objectiveToTest.SubTypeToAchieve[i]).Count < objectiveToTest.NumberToAchieve[i])
                        {
                            isGood = false;
                        }
                        // The threshold tests count only animals of the same subtype.
                        if(objectiveToTest.Happy[i] != 0 || objectiveToTest.Full[i] != 0)
                        {
                            List<Animal> animalList = AnimalManager.Instance.animals.FindAll(x => (int)x.type == objectiveToTest.SubTypeToAchieve[i]);
                            if (objectiveToTest.Happy[i] != 0)
                            {
                                int sad = 0;
                                for (int j = 0; j < animalList.Count; ++j)
                                {
                                    if (animalList[j].happiness < objectiveToTest.Happy[i])
                                    {
                                        ++sad;
                                    }
                                }
                                // Example: target 5, happiness threshold 90, and seven animals of
                                // the subtype with three below 90. Then 7 - 3 = 4 < 5, so the
                                // objective fails.
                                if (animalList.Count - sad < objectiveToTest.NumberToAchieve[i])
                                {
                                    isGood = false;
                                }
                            }
                            if(objectiveToTest.Full[i] != 0)
                            {
                                int hungered = 0;
                                for (int j = 0; j < animalList.Count; ++j)
                                {
                                    if (animalList[j].food < objectiveToTest.Full[i])
                                    {
                                        ++hungered;
                                    }
                                }
                                // Happiness and food are counted separately, so with both
                                // thresholds set, NumberToAchieve animals must meet each one, but
                                // not necessarily the same animals.
                                if (animalList.Count - hungered < objectiveToTest.NumberToAchieve[i])
                                {
                                    isGood = false;
                                }
                            }
                        }
                        break;
                    case ObjectiveTypes.Buildings:
                        // Buildings needs only the building to be present; NumberToAchieve is not
                        // read.
                        if (GameManager.Instance.CurrentPlayer.Inventory.Buildings[objectiveToTest.SubTypeToAchieve[i]] == null)
                        {
                            isGood = false;
                        }
                        break;
                    case ObjectiveTypes.Productions:
                        // Cumulative collection counter indexed by production subtype.
                        if (GameManager.Instance.CurrentPlayer.ProductionRecolted[objectiveToTest.SubTypeToAchieve[i]] < objectiveToTest.NumberToAchieve[i])
                        {
                            isGood = false;
                        }
                        break;
                    case ObjectiveTypes.SellAnimals:
                        // Cumulative sales counter indexed by animal subtype.
                        if (AnimalManager.Instance.animalsSold[objectiveToTest.SubTypeToAchieve[i]] < objectiveToTest.NumberToAchieve[i])
                        {
                            isGood = false;
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        else if (!ObjectivesCheckerMore(objectiveNumber))
        {
            isGood = false;
        }
        if (isGood)
        {
            return true;
        }
        return false;
	}

    /// <summary>
    /// Returns an {isBuilding, subtype} pair for the offer dialog when the player can afford one of
    /// each listed subtype, or {-1, -1} otherwise. Only objectives in the Buildings or Animals slot
    /// with explicit requirements can return a pair.
    /// </summary>
    public int[] OpenMenuToBuy(int numberObjective)
    {
        if(ListObjectives[numberObjective].ObjectiveType == ObjectiveTypes.Buildings || ListObjectives[numberObjective].ObjectiveType == ObjectiveTypes.Animals)
        {
            // Objectives graded by hand-written checks have no subtype to price.
            if (ListObjectives[numberObjective].TypeToAchieve != null)
            {
                int currentMoney = GameManager.Instance.CurrentPlayer.currentMoney;
                int isBuilding = 0;
                // The slot type chooses the price table for every entry, and isBuilding becomes 1
                // only for the Buildings slot.
                if (ListObjectives[numberObjective].ObjectiveType == ObjectiveTypes.Buildings)
                {
                    isBuilding = 1;
                    for (int i = 0; i < ListObjectives[numberObjective].SubTypeToAchieve.Count; ++i)
                    {
                        // The season chooses the price table; any season other than Dry or Wet
                        // uses the dry prices.
                        switch (GameManager.Instance.CurrentPlayer.CurrentSeason)
                        {
                            case Datas.Seasons.Dry:
                                currentMoney -= GameManager.Instance.CurrentPlayer.BuildingPricesDry[ListObjectives[numberObjective].SubTypeToAchieve[i]];
                                break;
                            case Datas.Seasons.Wet:
                                currentMoney -= GameManager.Instance.CurrentPlayer.BuildingPricesWet[ListObjectives[numberObjective].SubTypeToAchieve[i]];
                                break;
                            default:
                                currentMoney -= GameManager.Instance.CurrentPlayer.BuildingPricesDry[ListObjectives[numberObjective].SubTypeToAchieve[i]];
                                break;
                        }

                    }
                }
                else
                {
                    for (int i = 0; i < ListObjectives[numberObjective].SubTypeToAchieve.Count; ++i)
                    {
                        switch (GameManager.Instance.CurrentPlayer.CurrentSeason)
                        {
                            case Datas.Seasons.Dry:
                                // Animal prices are scaled by a percentage factor and truncated,
                                // e.g. price 300 with factor 150 costs (int)(300 * 150 / 100.0f) =
                                // 450.
                                currentMoney -= (int)(GameManager.Instance.CurrentPlayer.AnimalPricesDry[ListObjectives[numberObjective].SubTypeToAchieve[i]] * GameManager.Instance.CurrentPlayer.AnimalPricesFactor[ListObjectives[numberObjective].SubTypeToAchieve[i]] / 100.0f);
                                break;
                            case Datas.Seasons.Wet:
                                currentMoney -= (int)(GameManager.Instance.CurrentPlayer.AnimalPricesWet[ListObjectives[numberObjective].SubTypeToAchieve[i]] * GameManager.Instance.CurrentPlayer.AnimalPricesFactor[ListObjectives[numberObjective].SubTypeToAchieve[i]] / 100.0f);
                                break;
                            default:
                                currentMoney -= (int)(GameManager.Instance.CurrentPlayer.AnimalPricesDry[ListObjectives[numberObjective].SubTypeToAchieve[i]] * GameManager.Instance.CurrentPlayer.AnimalPricesFactor[ListObjectives[numberObjective].SubTypeToAchieve[i]] / 100.0f);
                                break;
                        }
                    }
                }

                // Money that exactly covers the cost still qualifies. The pair names only the
                // first subtype, even when several were priced.
                if (currentMoney >= 0)
                {
                    return new int[2] { isBuilding, ListObjectives[numberObjective].SubTypeToAchieve[0] };
                }
                else
                {
                    return new int[2] { -1, -1 };
                }
            }
            else
            {
                return new int[2] { -1, -1 };
            }
        }
        return new int[2] { -1, -1 };
    }
    /// <summary>
    /// Dispatches the hand-written completion checks. Its cases are exactly the objectives whose
    /// TypeToAchieve is null: 0, 1, 4, 5, 6, 13, 14, 15, 24, 33, 34, 35, 36, 37, 54 and 55.
    /// </summary>
    public bool ObjectivesCheckerMore(int objectiveNumber)
    {
        bool isGood = false;
        switch(objectiveNumber){
			case 0:
                isGood = Objective0();
				break;
			case 1:
                isGood = Objective1();
				break;
			case 4:
				isGood = Objective4();
				break;
			case 5:
				isGood = Objective5();
				break;
			case 6:
				isGood = Objective6();
				break;
			case 13:
                isGood = Objective13();
				break;
			case 14:
                isGood = Objective14();
				break;
			case 15:
                isGood = Objective15();
				break;
			case 24:
                isGood = Objective24();
				break;
			case 33:
                isGood = Objective33();
				break;
			case 34:
                isGood = Objective34();
				break;
			case 35:
                isGood = Objective35();
				break;
			case 36:
                isGood = Objective36();
				break;
			case 37:
				isGood = Objective37();
				break;
			case 54:
				isGood = Objective54();
				break;
			case 55:
				isGood = Objective55();
				break;
			default:
				isGood = false;
				break;
		}
		return isGood;
	}
	#endregion
	#region display Texture Object
	/// <summary>
	/// Return the texture of the icon of the current objective
	/// </summary>
    public Texture currentObjectiveIcon(int objectiveNumber)
    {
        // Picks the icon from the first requirement's type and subtype, or by objective number for
        // hand-checked objectives, with the shop texture as fallback for unlisted numbers. It
        // needs ingameAssets from Start.
        Objective currentObjective = ListObjectives[objectiveNumber];
		if(currentObjective.TypeToAchieve != null){
			switch(currentObjective.TypeToAchieve[0]){
				case ObjectiveTypes.Animals:
                    // Animal requirements and animal sales both use the first icon of the
                    // subtype's animal prefab.
                    return ingameAssets.animalPrefabs[currentObjective.SubTypeToAchieve[0]].Icon[0];
				case ObjectiveTypes.Buildings:
                    return ingameAssets.BuildingTextures[currentObjective.SubTypeToAchieve[0]];
				case ObjectiveTypes.Productions:
                    return ingameAssets.ProductionTextures[currentObjective.SubTypeToAchieve[0]];
				case ObjectiveTypes.SellAnimals:
                    return ingameAssets.animalPrefabs[currentObjective.SubTypeToAchieve[0]].Icon[0];
			}
		}else{
			switch(objectiveNumber){
				case 0:
                    return ingameAssets.MedicineTextures[0];
				case 1:
                    return ingameAssets.MedicineTextures[1];
				case 4:
                    return ingameAssets.animalPrefabs[0].Icon[0];
				case 5:
                    return ingameAssets.animalPrefabs[0].Icon[0];
				case 6:
                    return ingameAssets.FoodTextures[1];
				case 13:
                    return ingameAssets.animalPrefabs[0].Icon[1];
				case 14:
                    return ingameAssets.FoodTextures[0];
				case 15:
                    return ingameAssets.animalPrefabs[6].Icon[0];
				case 24:
                    return ingameAssets.animalPrefabs[0].Icon[3];
				case 33:
                    return ingameAssets.animalPrefabs[8].Icon[0];
				case 34:
                    return ingameAssets.animalPrefabs[6].Icon[0];
				case 35:
                    return ingameAssets.animalPrefabs[9].Icon[0];
				case 36:
                    return ingameAssets.ProductionTextures[1];
				case 37:
                    return ingameAssets.ProductionTextures[0];
				case 54:
                    return ingameAssets.ProductionTextures[3];
                case 55:
                    return ingameAssets.ProductionTextures[4];
                default:
                    return ingameAssets.ShopTexture;
			}
		}
        // Reached only when the first requirement's type is None, which no catalogue entry uses.
        return null;
    }
	/// <summary>
	/// Return a list containing the currents values achieved and the numbers to achieve
	/// </summary>
    public List<string> currentObjectiveStat(int objectiveNumber)
	{
		// Builds the progress text as exactly six strings: a value and a "/target  " string for
		// each of up to three requirements, with empty strings padding unused positions.
		// DisplayNewObjectif reads state[0] to state[5].
		List<string> stat = new List<string>();
		int valueAchieved = 0;
        int numberAchievedMore = 0;
		Objective currentObjective = ListObjectives[objectiveNumber];
		if(currentObjective.TypeToAchieve != null){
			for(int i = 0; i < currentObjective.TypeToAchieve.Count; ++i){
				valueAchieved = 0;
                numberAchievedMore = 0;
				switch(currentObjective.TypeToAchieve[i]){
					case ObjectiveTypes.Animals:
					List<Animal> currentAnimalsList = AnimalManager.Instance.animals.FindAll(x => (int)x.type == currentObjective.SubTypeToAchieve[i]);
                        // With thresholds, numberAchievedMore counts animals happy enough and
                        // valueAchieved counts animals fed enough. Example: eight animals, six
                        // with happiness 90 or more, four with food 90 or more, both thresholds
                        // set: the text is 4 and /5.
                        if (currentObjective.Happy[i] != 0 || currentObjective.Full[i] != 0)
                        {
                            valueAchieved = 0;
                            numberAchievedMore = 0;
                            if (currentObjective.Happy[i] != 0)
                            {
                                for (int j = 0; j < currentAnimalsList.Count; ++j)
                                {
                                    if (currentAnimalsList[j].happiness >= currentObjective.Happy[i])
                                    {
                                        ++numberAchievedMore;
                                    }
                                }
                            }
                            if (currentObjective.Full[i] != 0)
                            {
                                for (int j = 0; j < currentAnimalsList.Count; ++j)
                                {
                                    if (currentAnimalsList[j].food >= currentObjective.Full[i])
                                    {
                                        ++valueAchieved;
                                    }
                                }
                            }
                            if(currentObjective.Happy[i] != 0 && currentObjective.Full[i] != 0)
                            {
                                valueAchieved = Mathf.Min(valueAchieved, numberAchievedMore);
                            }
                            else if (currentObjective.Happy[i] != 0)
                            {
                                valueAchieved = numberAchievedMore;
                            }
                        }
                        else
                        {
                            // Without thresholds the value is simply how many animals of the
                            // subtype exist.
                            valueAchieved = currentAnimalsList.Count;
                        }
						break;
					case ObjectiveTypes.Buildings:
						if(GameManager.Instance.CurrentPlayer.Inventory.Buildings[currentObjective.SubTypeToAchieve[i]] != null){
							// Presence only, so the text reads 1/1 or 0/1.
							valueAchieved = 1;
						}
						break;
					case ObjectiveTypes.Productions:
						valueAchieved = GameManager.Instance.CurrentPlayer.ProductionRecolted[currentObjective.SubTypeToAchieve[i]];
						break;
					case ObjectiveTypes.SellAnimals:
                        valueAchieved = AnimalManager.Instance.animalsSold[currentObjective.SubTypeToAchieve[i]];
						break;
					default:
						break;
				}
				stat.Add(valueAchieved.ToString());
				stat.Add("/" + (currentObjective.NumberToAchieve[i]) + "  ");
			}
		}
		// An empty list here means the objective has no explicit requirements, so a per-objective
		// value is computed below.
		if(stat.Count == 0)
		{
			switch(objectiveNumber){
				case 0:
                    valueAchieved = AnimalManager.Instance.numberAnimalCured;
					break;
				case 1:
                    valueAchieved = AnimalManager.Instance.numberAnimalCured;
					break;
				case 4:
                    if(AnimalManager.Instance.animals.Count >0){
                        // Average of two percentages: park cleanliness as (1 - dirt) * 100 and the
                        // share of animals with clean 80 or more. Example: dirt 0.2 gives 80,
                        // three of four animals clean gives 75, and (80 + 75) / 2 = 77 in integer
                        // division.
                        valueAchieved = ((int)((1.0f - GameManager.Instance.CurrentPlayer._dirtPercentage)*100)
                            + (int)((float)AnimalManager.Instance.animals.FindAll(animal => animal.clean >= 80.0f).Count / AnimalManager.Instance.animals.Count * 100)) / 2;
                    }else{
                        // With no animals only the park percentage counts, which also avoids
                        // dividing by zero.
                        valueAchieved = (int)((1.0f - GameManager.Instance.CurrentPlayer._dirtPercentage)*100);
                    }
					break;
				case 5:
                    // Objectives 5 and 6 have target -1, so numberAchievedMore, the total animal
                    // count, becomes the denominator; 7 of 9 animals clean enough shows 7 and /9.
                    valueAchieved = AnimalManager.Instance.animals.FindAll(animal => animal.clean >= 90.0f).Count;
                    numberAchievedMore = AnimalManager.Instance.animals.Count;
					break;
				case 6:
                    valueAchieved = AnimalManager.Instance.animals.FindAll(animal => animal.food >= 90.0f).Count;
                    numberAchievedMore = AnimalManager.Instance.animals.Count;
					break;
				case 13:
					valueAchieved = 0;
                    // Counts filled building slots the same way Objective13 does.
                    for (int i = 0; i < Datas.BuildingDesc.Count; ++i)
					{
						if(GameManager.Instance.CurrentPlayer.Inventory.Buildings[i] != null)
						{
							valueAchieved++;
						}
					}
					break;
				case 14:
                    valueAchieved = AnimalManager.Instance.animals.FindAll(animal => animal.type == Animal.Type.Compso).Count
                        + AnimalManager.Instance.animals.FindAll(animal => animal.type == Animal.Type.Velo).Count
                            + AnimalManager.Instance.animals.FindAll(animal => animal.type == Animal.Type.Trex).Count;
					break;
				case 15:
                    valueAchieved = AnimalManager.Instance.animals.Count;
					break;
				case 24:
                    // Objective 24's catalogue target is 15, not -1, so the total computed here is
                    // not shown.
                    valueAchieved = AnimalManager.Instance.animals.FindAll(animal => animal.happiness >= 90.0f).Count;
                    numberAchievedMore = AnimalManager.Instance.animals.Count;
					break;
				case 33:
					valueAchieved = AnimalManager.Instance.animals.FindAll(animal => animal.type == Animal.Type.Spino || animal.type == Animal.Type.Trex).Count;
					break;
				case 34:
					numberAchievedMore = 0;
            		// Objective 34 shows total sales summed over every subtype.
            		foreach (int number in AnimalManager.Instance.animalsSold)
					{
						 numberAchievedMore += number;
					}
					valueAchieved = numberAchievedMore;
					break;
				case 35:
					numberAchievedMore = 0;
                    foreach (int number in AnimalManager.Instance.animalsSoldLevel3)
                    {
                        numberAchievedMore += number;
                    }
					valueAchieved = numberAchievedMore;
					break;
				case 36:
					valueAchieved = GameManager.Instance.CurrentPlayer.ProductionRecolted[1] + GameManager.Instance.CurrentPlayer.ProductionRecolted[0];
					break;
				case 37:
					valueAchieved = GameManager.Instance.CurrentPlayer.ProductionRecolted[1] + GameManager.Instance.CurrentPlayer.ProductionRecolted[0];
					break;
				case 54:
					numberAchievedMore = 0;
            		foreach (int number in GameManager.Instance.CurrentPlayer.ProductionRecolted)
					{
						 numberAchievedMore += number;
					}
					valueAchieved = numberAchievedMore;
					break;
				case 55:
					numberAchievedMore = 0;
            		foreach (int number in GameManager.Instance.CurrentPlayer.ProductionRecolted)
					{
						 numberAchievedMore += number;
					}
					valueAchieved = numberAchievedMore;
					break;
				default:
					break;
			}
			stat.Add(valueAchieved.ToString());
            // -1 switches to the live denominator computed above; every other target comes from
            // the catalogue.
            if (currentObjective.NumberToAchieve[0] != -1)
            {
                stat.Add("/" + currentObjective.NumberToAchieve[0] +"  ");
            }
            else
            {
                stat.Add("/" + numberAchievedMore.ToString() + "  ");
            }
			
		}
        // Pads to six entries whatever the number of pairs, so the dialog receives state[0] to
        // state[5].
        if (stat.Count == 0) //if the ObjectiveToTest.TypeToAchieve == null
        {
            stat.Add(string.Empty);
            stat.Add(string.Empty);
            stat.Add(string.Empty);
            stat.Add(string.Empty);
            stat.Add(string.Empty);
            stat.Add(string.Empty);
        }
        else if(stat.Count == 2)
        {
            stat.Add(string.Empty);
            stat.Add(string.Empty);
            stat.Add(string.Empty);
            stat.Add(string.Empty);
        }
        else if(stat.Count == 4)
        {
            stat.Add(string.Empty);
            stat.Add(string.Empty);
        }
        return stat;
    }
    /// <summary>
    /// Completion dialog callback; the answer is not used. If a bonus moved the camera, the camera
    /// glides back to the saved position and the pause override is cleared.
    /// </summary>
    private void onConfirmation(bool answer, string text)
    {
        if (focusBonus)
        {
            Camera.main.GetComponent<CameraController>().FocusWithInterpolation(cameraPosition);
            focusBonus = false;
            Camera.main.GetComponent<CameraController>().forceFocusEvenPause = false;
        }
    }
	#endregion
	#region initialization
	/// <summary>
	///  Initialize the objective from the actual Objective's status in the Player
	/// </summary>
	private void InitCurrentObjective()
	{
        // Rebuilds the three slots from saved statuses. Every objective with status 1 goes into
        // the slot named by its ObjectiveType, and if two share a type the higher number wins.
        // Every status index must exist in ListObjectives.
        activeObjectives = new int[3] { -1, -1, -1 };
		for(int i = 0; i < GameManager.Instance.CurrentPlayer.ObjectivesStatus.Count; ++i)
		{
			if(GameManager.Instance.CurrentPlayer.ObjectivesStatus[i] == 1)
			{
                activeObjectives[(int)ListObjectives[i].ObjectiveType] = i;
			}
		}
	}
	/// <summary>
	/// Fill the List of the objectives with all possible objectives
	/// </summary>
	public void FillListObjective()
	{
		// The order of the AddObjectives calls fixes every objective number, so new entries belong
		// at the end. Entries 0 to 13 use the Buildings slot, 14 to 33 the Animals slot and 34 to
		// 55 the Productions slot. i only carries the slot type into each call.
		int i = (int)ObjectiveTypes.Buildings;
		List<int> tempList = new List<int>();
		tempList.Add(10);
		// Objective 0 has null requirements, so Objective0 grades it and 10 is only the displayed
		// target; reward 200 XP.
		AddObjectives((ObjectiveTypes)i, null, null, tempList, null, null, 200);
		//
		i = (int)ObjectiveTypes.Buildings;
		tempList = new List<int>();
		tempList.Add(50);
		// Objective 1, graded by Objective1 against the displayed target of 50.
		AddObjectives((ObjectiveTypes)i, null, null, tempList, null, null, 500);
		//
		i = (int)ObjectiveTypes.Buildings;
		List<ObjectiveTypes> objTypeToAchieve = new List<ObjectiveTypes>();
		objTypeToAchieve.Add(ObjectiveTypes.Buildings);
		List<int> SubTypeToAchieve = new List<int>();//Conteur effet de serre
		SubTypeToAchieve.Add(0);
		tempList = new List<int>();
		tempList.Add(1);
		// Objective 2 has one explicit requirement, building subtype 0, so presence alone
		// completes it. Happy and Full may stay null because no Animals entry is listed.
		AddObjectives((ObjectiveTypes)i, objTypeToAchieve, SubTypeToAchieve, tempList, null, null, 250);
		//
		i = (int)ObjectiveTypes.Buildings;
		objTypeToAchieve = new List<ObjectiveTypes>();
		objTypeToAchieve.Add(ObjectiveTypes.Buildings);
		SubTypeToAchieve = new List<int>();//Conteur moulin
		SubTypeToAchieve.Add(1);
		tempList = new List<int>();
		tempList.Add(1);
		AddObjectives((ObjectiveTypes)i, objTypeToAchieve, SubTypeToAchieve, tempList, null, null, 300);
		//
		i = (int)ObjectiveTypes.Buildings;
		tempList = new List<int>();
		tempList.Add(100);
		// Objective 4, graded by Objective4; its progress text is a percentage out of 100.
		AddObjectives((ObjectiveTypes)i, null, null, tempList, null, null, 250);
		//
		i = (int)ObjectiveTypes.Buildings;
		tempList = new List<int>();
		tempList.Add(-1);
		// Objectives 5 and 6 use -1, so their progress text divides by the current animal count.
		AddObjectives((ObjectiveTypes)i, null, null, tempList, null, null, 350);
		//
		i = (int)ObjectiveTypes.Buildings;
		tempList = new List<int>();
		tempList.Add(-1);
		AddObjectives((ObjectiveTypes)i, null, null, tempList, null, null, 400);
		//
		i = (int)ObjectiveTypes.Buildings;
		objTypeToAchieve = new List<ObjectiveTypes>();
		objTypeToAchieve.Add(ObjectiveTypes.Buildings);
		SubTypeToAchieve = new List<int>();
		SubTypeToAchieve.Add(3);
		tempList = new List<int>();
		tempList.Add(1);
		AddObjectives((ObjectiveTypes)i, objTypeToAchieve, SubTypeToAchieve, tempList, null, null, 300);
		//
		i = (int)ObjectiveTypes.Buildings;
		objTypeToAchieve = new List<ObjectiveTypes>();
		objTypeToAchieve.Add(ObjectiveTypes.Buildings);
		SubTypeToAchieve = new List<int>();//Conteur pylone
		SubTypeToAchieve.Add(4);
		tempList = new List<int>();
		tempList.Add(1);
		AddObjectives((ObjectiveTypes)i, objTypeToAchieve, SubTypeToAchieve, tempList, null, null, 300);
		//
		i = (int)ObjectiveTypes.Buildings;
		objTypeToAchieve = new List<ObjectiveTypes>();
		objTypeToAchieve.Add(ObjectiveTypes.Buildings);
		SubTypeToAchieve = new List<int>();//Conteur serre froide
		SubTypeToAchieve.Add(5);
		tempList = new List<int>();
		tempList.Add(1);
		AddObjectives((ObjectiveTypes)i, objTypeToAchieve, SubTypeToAchieve, tempList, null, null, 300);
		//
		i = (int)ObjectiveTypes.Buildings;
		objTypeToAchieve = new List<ObjectiveTypes>();
		objTypeToAchieve.Add(ObjectiveTypes.Buildings);
		SubTypeToAchieve = new List<int>();//Conteur module astro
		SubTypeToAchieve.Add(6);
		tempList = new List<int>();
		tempList.Add(1);
		AddObjectives((ObjectiveTypes)i, objTypeToAchieve, SubTypeToAchieve, tempList, null, null, 300);
		//
		i = (int)ObjectiveTypes.Buildings;
		objTypeToAchieve = new List<ObjectiveTypes>();
		objTypeToAchieve.Add(ObjectiveTypes.Buildings);
		SubTypeToAchieve = new List<int>();
		SubTypeToAchieve.Add(8);
		tempList = new List<int>();
		tempList.Add(1);
		AddObjectives((ObjectiveTypes)i, objTypeToAchieve, SubTypeToAchieve, tempList, null, null, 300);
		//
		i = (int)ObjectiveTypes.Buildings;
		objTypeToAchieve = new List<ObjectiveTypes>();
		objTypeToAchieve.Add(ObjectiveTypes.Buildings);
		SubTypeToAchieve = new List<int>();
		SubTypeToAchieve.Add(7);
		tempList = new List<int>();
		tempList.Add(1);
		AddObjectives((ObjectiveTypes)i, objTypeToAchieve, SubTypeToAchieve, tempList, null, null, 300);
		//
		i = (int)ObjectiveTypes.Buildings;//Conteur batiments atteints
		tempList = new List<int>();
		tempList.Add(10);
		// Objective 13: ten buildings, checked by Objective13.
		AddObjectives((ObjectiveTypes)i, null, null, tempList, null, null, 500);
		//
		i = (int)ObjectiveTypes.Animals;
		tempList = new List<int>();
		tempList.Add(10);
		AddObjectives((ObjectiveTypes)i, null, null, tempList, null, null, 200);
		//
		i = (int)ObjectiveTypes.Animals;
		tempList = new List<int>();
		tempList.Add(15);
		AddObjectives((ObjectiveTypes)i, null, null, tempList, null, null, 200);
		//
		i = (int)ObjectiveTypes.Animals; //Anukitipuka Montega la girafe 
		objTypeToAchieve = new List<ObjectiveTypes>();
		objTypeToAchieve.Add(ObjectiveTypes.Animals);
		SubTypeToAchieve = new List<int>();//anukitipuka
		SubTypeToAchieve.Add(1);
		tempList = new List<int>();
		tempList.Add(5);
		List<int> happyList = new List<int>();
		happyList.Add(90);
		List<int> fullList = new List<int>();
		fullList.Add(0);
		// Five animals of subtype 1 with happiness 90 or more; a Full value of 0 skips the food
		// test.
		AddObjectives((ObjectiveTypes)i, objTypeToAchieve, SubTypeToAchieve, tempList, happyList, fullList, 200);
		//
		i = (int)ObjectiveTypes.Animals; //Girafe
		objTypeToAchieve = new List<ObjectiveTypes>();
		objTypeToAchieve.Add(ObjectiveTypes.Animals);
		SubTypeToAchieve = new List<int>();//Girafe
		SubTypeToAchieve.Add(0);
		tempList = new List<int>();
		tempList.Add(10);
		happyList = new List<int>();
		happyList.Add(90);
		fullList = new List<int>();
		fullList.Add(0);
		AddObjectives((ObjectiveTypes)i, objTypeToAchieve, SubTypeToAchieve, tempList, happyList, fullList, 200);
		//
		i = (int)ObjectiveTypes.Animals; //WonKo Woolly punta
		objTypeToAchieve = new List<ObjectiveTypes>();
		objTypeToAchieve.Add(ObjectiveTypes.Animals);
		SubTypeToAchieve = new List<int>();//wonko
		SubTypeToAchieve.Add(2);
		tempList = new List<int>();
		tempList.Add(9);
		happyList = new List<int>();
		happyList.Add(0);
		fullList = new List<int>();
		fullList.Add(90);
		// Happy 0 with Full 90: nine animals of subtype 2 fed to 90 or more.
		AddObjectives((ObjectiveTypes)i, objTypeToAchieve, SubTypeToAchieve, tempList, happyList, fullList, 200);
		//
		i = (int)ObjectiveTypes.Animals; //Nutrimentosaure 
		objTypeToAchieve = new List<ObjectiveTypes>();
		objTypeToAchieve.Add(ObjectiveTypes.Animals);
		SubTypeToAchieve = new List<int>();//nutri
		SubTypeToAchieve.Add(7);
		tempList = new List<int>();
		tempList.Add(5);
		happyList = new List<int>();
		happyList.Add(90);
		fullList = new List<int>();
		fullList.Add(90);
		// Both thresholds set: five of subtype 7 happy enough and five fed enough.
		AddObjectives((ObjectiveTypes)i, objTypeToAchieve, SubTypeToAchieve, tempList, happyList, fullList, 500);
		//
		i = (int)ObjectiveTypes.Animals; //Montega + WonKo
		objTypeToAchieve = new List<ObjectiveTypes>();
		objTypeToAchieve.Add(ObjectiveTypes.Animals);
		objTypeToAchieve.Add(ObjectiveTypes.Animals);
		SubTypeToAchieve = new List<int>();//
		SubTypeToAchieve.Add(4);//anukitipuka
		SubTypeToAchieve.Add(6);//wonko
		tempList = new List<int>();
		tempList.Add(5);
		tempList.Add(5);
		happyList = new List<int>();
		happyList.Add(90);
		happyList.Add(90);
		fullList = new List<int>();
		fullList.Add(0);
		fullList.Add(0);
		// Objective 20 has two Animals requirements that must both hold: five each of subtypes 4
		// and 6 at happiness 90.
		AddObjectives((ObjectiveTypes)i, objTypeToAchieve, SubTypeToAchieve, tempList, happyList, fullList, 200);
		//
		i = (int)ObjectiveTypes.Animals; //Ptera
		objTypeToAchieve = new List<ObjectiveTypes>();
		objTypeToAchieve.Add(ObjectiveTypes.Animals);
		SubTypeToAchieve = new List<int>();
		SubTypeToAchieve.Add(5);
		tempList = new List<int>();
		tempList.Add(5);
		happyList = new List<int>();
		happyList.Add(0);
		fullList = new List<int>();
		fullList.Add(90);
		AddObjectives((ObjectiveTypes)i, objTypeToAchieve, SubTypeToAchieve, tempList, happyList, fullList, 200);
		//
		i = (int)ObjectiveTypes.Animals;
		objTypeToAchieve = new List<ObjectiveTypes>();
		objTypeToAchieve.Add(ObjectiveTypes.Buildings);
		objTypeToAchieve.Add(ObjectiveTypes.Animals);
		SubTypeToAchieve = new List<int>();
		SubTypeToAchieve.Add(9);
		SubTypeToAchieve.Add(9);
		tempList = new List<int>();
		tempList.Add(1);
		tempList.Add(5);
		happyList = new List<int>();
		happyList.Add(0);
		happyList.Add(0);
		fullList = new List<int>();
		fullList.Add(0);
		fullList.Add(90);
		// Objective 22 mixes a building requirement (subtype 9 present) with five animals of
		// subtype 9 fed to 90. The 0 values at the building's index are not read.
		AddObjectives((ObjectiveTypes)i, objTypeToAchieve, SubTypeToAchieve, tempList, happyList, fullList, 200);
		//
		i = (int)ObjectiveTypes.Animals;
		objTypeToAchieve = new List<ObjectiveTypes>();
		objTypeToAchieve.Add(ObjectiveTypes.Animals);
		SubTypeToAchieve = new List<int>();
		SubTypeToAchieve.Add(6);
		tempList = new List<int>();
		tempList.Add(5);
		happyList = new List<int>();
		happyList.Add(75);
		fullList = new List<int>();
		fullList.Add(75);
		AddObjectives((ObjectiveTypes)i, objTypeToAchieve, SubTypeToAchieve, tempList, happyList, fullList, 200);
		//
		i = (int)ObjectiveTypes.Animals;
		tempList = new List<int>();
		tempList.Add(15);
		// Objective 24, graded by Objective24 and shown as happy animals out of 15.
		AddObjectives((ObjectiveTypes)i, null, null, tempList, null, null, 200);
		//
		i = (int)ObjectiveTypes.Animals;//trex
		objTypeToAchieve = new List<ObjectiveTypes>();
		objTypeToAchieve.Add(ObjectiveTypes.Animals);
		SubTypeToAchieve = new List<int>();
		SubTypeToAchieve.Add(3);
		tempList = new List<int>();
		tempList.Add(5);
		happyList = new List<int>();
		happyList.Add(0);
		fullList = new List<int>();
		fullList.Add(0);
		// Both thresholds are 0, so only the number of subtype 3 animals matters.
		AddObjectives((ObjectiveTypes)i, objTypeToAchieve, SubTypeToAchieve, tempList, happyList, fullList, 200);
		//
		i = (int)ObjectiveTypes.Animals;//spino
		objTypeToAchieve = new List<ObjectiveTypes>();
		objTypeToAchieve.Add(ObjectiveTypes.Animals);
		SubTypeToAchieve = new List<int>();
		SubTypeToAchieve.Add(4);
		tempList = new List<int>();
		tempList.Add(6);
		happyList = new List<int>();
		happyList.Add(0);
		fullList = new List<int>();
		fullList.Add(0);
		AddObjectives((ObjectiveTypes)i, objTypeToAchieve, SubTypeToAchieve, tempList, happyList, fullList, 300);
		//
		i = (int)ObjectiveTypes.Animals;
		objTypeToAchieve = new List<ObjectiveTypes>();
		objTypeToAchieve.Add(ObjectiveTypes.Animals);
		SubTypeToAchieve = new List<int>();
		SubTypeToAchieve.Add(8);
		tempList = new List<int>();
		tempList.Add(5);
		happyList = new List<int>();
		happyList.Add(0);
		fullList = new List<int>();
		fullList.Add(0);
		AddObjectives((ObjectiveTypes)i, objTypeToAchieve, SubTypeToAchieve, tempList, happyList, fullList, 500);
		//
		i = (int)ObjectiveTypes.Animals;
		objTypeToAchieve = new List<ObjectiveTypes>();
		objTypeToAchieve.Add(ObjectiveTypes.Animals);
		SubTypeToAchieve = new List<int>();
		SubTypeToAchieve.Add(0);
		tempList = new List<int>();
		tempList.Add(5);
		happyList = new List<int>();
		happyList.Add(80);
		fullList = new List<int>();
		fullList.Add(0);
		AddObjectives((ObjectiveTypes)i, objTypeToAchieve, SubTypeToAchieve, tempList, happyList, fullList, 200);
		//
		i = (int)ObjectiveTypes.Animals;
		objTypeToAchieve = new List<ObjectiveTypes>();
		objTypeToAchieve.Add(ObjectiveTypes.Animals);
		SubTypeToAchieve = new List<int>();
		SubTypeToAchieve.Add(1);
		tempList = new List<int>();
		tempList.Add(10);
		happyList = new List<int>();
		happyList.Add(90);
		fullList = new List<int>();
		fullList.Add(0);
		AddObjectives((ObjectiveTypes)i, objTypeToAchieve, SubTypeToAchieve, tempList, happyList, fullList, 400);
		//
		i = (int)ObjectiveTypes.Animals;
		objTypeToAchieve = new List<ObjectiveTypes>();
		objTypeToAchieve.Add(ObjectiveTypes.Animals);
		SubTypeToAchieve = new List<int>();
		SubTypeToAchieve.Add(3);
		tempList = new List<int>();
		tempList.Add(10);
		happyList = new List<int>();
		happyList.Add(0);
		fullList = new List<int>();
		fullList.Add(90);
		AddObjectives((ObjectiveTypes)i, objTypeToAchieve, SubTypeToAchieve, tempList, happyList, fullList, 200);
		//
		i = (int)ObjectiveTypes.Animals;
		objTypeToAchieve = new List<ObjectiveTypes>();
		objTypeToAchieve.Add(ObjectiveTypes.Animals);
		SubTypeToAchieve = new List<int>();
		SubTypeToAchieve.Add(2);
		tempList = new List<int>();
		tempList.Add(5);
		happyList = new List<int>();
		happyList.Add(0);
		fullList = new List<int>();
		fullList.Add(0);
		AddObjectives((ObjectiveTypes)i, objTypeToAchieve, SubTypeToAchieve, tempList, happyList, fullList, 600);
		//
		i = (int)ObjectiveTypes.Animals;
		objTypeToAchieve = new List<ObjectiveTypes>();
		objTypeToAchieve.Add(ObjectiveTypes.Animals);
		SubTypeToAchieve = new List<int>();
		SubTypeToAchieve.Add(0);
		tempList = new List<int>();
		tempList.Add(15);
		happyList = new List<int>();
		happyList.Add(0);
		fullList = new List<int>();
		fullList.Add(0);
		AddObjectives((ObjectiveTypes)i, objTypeToAchieve, SubTypeToAchieve, tempList, happyList, fullList, 600);
		//
		i = (int)ObjectiveTypes.Animals;
		tempList = new List<int>();
		tempList.Add(10);
		// Objective 33, graded by Objective33 against the displayed 10.
		AddObjectives((ObjectiveTypes)i, null, null, tempList, null, null, 1000);
		//
		i = (int)ObjectiveTypes.Productions;
		tempList = new List<int>();
		tempList.Add(100);
		AddObjectives((ObjectiveTypes)i, null, null, tempList, null, null, 200);
		//
		i = (int)ObjectiveTypes.Productions;
		tempList = new List<int>();
		tempList.Add(10);
		AddObjectives((ObjectiveTypes)i, null, null, tempList, null, null, 200);
		//
		i = (int)ObjectiveTypes.Productions;
		tempList = new List<int>();
		tempList.Add(50);
		AddObjectives((ObjectiveTypes)i, null, null, tempList, null, null, 250);
		//
		i = (int)ObjectiveTypes.Productions;
		tempList = new List<int>();
		tempList.Add(500);
		AddObjectives((ObjectiveTypes)i, null, null, tempList, null, null, 1000);
		//
		i = (int)ObjectiveTypes.Productions;
		objTypeToAchieve = new List<ObjectiveTypes>();
		objTypeToAchieve.Add(ObjectiveTypes.Productions);
		SubTypeToAchieve = new List<int>();
		SubTypeToAchieve.Add(2);
		tempList = new List<int>();
		tempList.Add(100);
		// Objective 38: 100 collected of production subtype 2.
		AddObjectives((ObjectiveTypes)i, objTypeToAchieve, SubTypeToAchieve, tempList, null, null, 500);
		//
		i = (int)ObjectiveTypes.Productions;
		objTypeToAchieve = new List<ObjectiveTypes>();
		objTypeToAchieve.Add(ObjectiveTypes.Productions);
		SubTypeToAchieve = new List<int>();
		SubTypeToAchieve.Add(2);
		tempList = new List<int>();
		tempList.Add(800);
		AddObjectives((ObjectiveTypes)i, objTypeToAchieve, SubTypeToAchieve, tempList, null, null, 1500);
		/////
		i = (int)ObjectiveTypes.Productions; //Speed Sellist 1
		objTypeToAchieve = new List<ObjectiveTypes>();
		objTypeToAchieve.Add(ObjectiveTypes.SellAnimals);
		SubTypeToAchieve = new List<int>();
		SubTypeToAchieve.Add(1);
		tempList = new List<int>();
		tempList.Add(15);
		happyList = new List<int>();
		happyList.Add(0);
		fullList = new List<int>();
		fullList.Add(0);
		AddObjectives((ObjectiveTypes)i, objTypeToAchieve, SubTypeToAchieve, tempList, happyList, fullList, 300);
		//
		i = (int)ObjectiveTypes.Productions; //Speed Sellist 3
		objTypeToAchieve = new List<ObjectiveTypes>();
		objTypeToAchieve.Add(ObjectiveTypes.SellAnimals);
		SubTypeToAchieve = new List<int>();
		SubTypeToAchieve.Add(1);
		tempList = new List<int>();
		tempList.Add(50);
		happyList = new List<int>();
		happyList.Add(0);
		fullList = new List<int>();
		fullList.Add(0);
		AddObjectives((ObjectiveTypes)i, objTypeToAchieve, SubTypeToAchieve, tempList, happyList, fullList, 1000);
		//
		i = (int)ObjectiveTypes.Productions;//demi douzaine de c√©ranville
		objTypeToAchieve = new List<ObjectiveTypes>();
		objTypeToAchieve.Add(ObjectiveTypes.SellAnimals);
		SubTypeToAchieve = new List<int>();
		SubTypeToAchieve.Add(6);
		tempList = new List<int>();
		tempList.Add(50);
		happyList = new List<int>();
		happyList.Add(0);
		fullList = new List<int>();
		fullList.Add(0);
		AddObjectives((ObjectiveTypes)i, objTypeToAchieve, SubTypeToAchieve, tempList, happyList, fullList, 2000);
		//
		i = (int)ObjectiveTypes.Productions;//douze de c√©ranville
		objTypeToAchieve = new List<ObjectiveTypes>();
		objTypeToAchieve.Add(ObjectiveTypes.SellAnimals);
		SubTypeToAchieve = new List<int>();
		SubTypeToAchieve.Add(6);
		tempList = new List<int>();
		tempList.Add(200);
		happyList = new List<int>();
		happyList.Add(0);
		fullList = new List<int>();
		fullList.Add(0);
		AddObjectives((ObjectiveTypes)i, objTypeToAchieve, SubTypeToAchieve, tempList, happyList, fullList, 5000);
		//
		i = (int)ObjectiveTypes.Productions;//4 meules de fromage
		objTypeToAchieve = new List<ObjectiveTypes>();
		objTypeToAchieve.Add(ObjectiveTypes.Productions);
		SubTypeToAchieve = new List<int>();
		SubTypeToAchieve.Add(4);
		tempList = new List<int>();
		tempList.Add(150);
		// Objective 44: 150 collected of production subtype 4.
		AddObjectives((ObjectiveTypes)i, objTypeToAchieve, SubTypeToAchieve, tempList, null, null, 850);
		//
		i = (int)ObjectiveTypes.Productions;//meule de fromage
		objTypeToAchieve = new List<ObjectiveTypes>();
		objTypeToAchieve.Add(ObjectiveTypes.Productions);
		SubTypeToAchieve = new List<int>();
		SubTypeToAchieve.Add(4);
		tempList = new List<int>();
		tempList.Add(800);
		AddObjectives((ObjectiveTypes)i, objTypeToAchieve, SubTypeToAchieve, tempList, null, null, 4000);
		//
		i = (int)ObjectiveTypes.Productions;//3 pains de glace
		objTypeToAchieve = new List<ObjectiveTypes>();
		objTypeToAchieve.Add(ObjectiveTypes.Productions);
		SubTypeToAchieve = new List<int>();
		SubTypeToAchieve.Add(3);
		tempList = new List<int>();
		tempList.Add(150);
		AddObjectives((ObjectiveTypes)i, objTypeToAchieve, SubTypeToAchieve, tempList, null, null, 850);
		//
		i = (int)ObjectiveTypes.Productions;//pains de glace
		objTypeToAchieve = new List<ObjectiveTypes>();
		objTypeToAchieve.Add(ObjectiveTypes.Productions);
		SubTypeToAchieve = new List<int>();
		SubTypeToAchieve.Add(3);
		tempList = new List<int>();
		tempList.Add(1000);
		AddObjectives((ObjectiveTypes)i, objTypeToAchieve, SubTypeToAchieve, tempList, null, null, 7500);
		//
		i = (int)ObjectiveTypes.Productions;
		objTypeToAchieve = new List<ObjectiveTypes>();
		objTypeToAchieve.Add(ObjectiveTypes.SellAnimals);
		SubTypeToAchieve = new List<int>();
		SubTypeToAchieve.Add(8);
		tempList = new List<int>();
		tempList.Add(15);
		happyList = new List<int>();
		happyList.Add(0);
		fullList = new List<int>();
		fullList.Add(0);
		AddObjectives((ObjectiveTypes)i, objTypeToAchieve, SubTypeToAchieve, tempList, happyList, fullList, 1000);
		//
		i = (int)ObjectiveTypes.Productions; //50 pestosoduc
		objTypeToAchieve = new List<ObjectiveTypes>();
		objTypeToAchieve.Add(ObjectiveTypes.SellAnimals);
		SubTypeToAchieve = new List<int>();
		SubTypeToAchieve.Add(8);
		tempList = new List<int>();
		tempList.Add(50);
		happyList = new List<int>();
		happyList.Add(0);
		fullList = new List<int>();
		fullList.Add(0);
		AddObjectives((ObjectiveTypes)i, objTypeToAchieve, SubTypeToAchieve, tempList, happyList, fullList, 5000);
		//
		i = (int)ObjectiveTypes.Productions; //30 compso
		objTypeToAchieve = new List<ObjectiveTypes>();
		objTypeToAchieve.Add(ObjectiveTypes.SellAnimals);
		SubTypeToAchieve = new List<int>();
		SubTypeToAchieve.Add(5);
		tempList = new List<int>();
		tempList.Add(30);
		happyList = new List<int>();
		happyList.Add(0);
		fullList = new List<int>();
		fullList.Add(0);
		AddObjectives((ObjectiveTypes)i, objTypeToAchieve, SubTypeToAchieve, tempList, happyList, fullList, 800);
		//
		i = (int)ObjectiveTypes.Productions; //200 compso
		objTypeToAchieve = new List<ObjectiveTypes>();
		objTypeToAchieve.Add(ObjectiveTypes.SellAnimals);
		SubTypeToAchieve = new List<int>();
		SubTypeToAchieve.Add(5);
		tempList = new List<int>();
		tempList.Add(200);
		happyList = new List<int>();
		happyList.Add(0);
		fullList = new List<int>();
		fullList.Add(0);
		AddObjectives((ObjectiveTypes)i, objTypeToAchieve, SubTypeToAchieve, tempList, happyList, fullList, 1500);
		//
		i = (int)ObjectiveTypes.Productions;//15 Velo
		objTypeToAchieve = new List<ObjectiveTypes>();
		objTypeToAchieve.Add(ObjectiveTypes.SellAnimals);
		SubTypeToAchieve = new List<int>();
		SubTypeToAchieve.Add(9);
		tempList = new List<int>();
		tempList.Add(15);
		happyList = new List<int>();
		happyList.Add(0);
		fullList = new List<int>();
		fullList.Add(0);
		AddObjectives((ObjectiveTypes)i, objTypeToAchieve, SubTypeToAchieve, tempList, happyList, fullList, 800);
		//
		i = (int)ObjectiveTypes.Productions;//50 Velo
		objTypeToAchieve = new List<ObjectiveTypes>();
		objTypeToAchieve.Add(ObjectiveTypes.SellAnimals);
		SubTypeToAchieve = new List<int>();
		SubTypeToAchieve.Add(9);
		tempList = new List<int>();
		tempList.Add(50);
		happyList = new List<int>();
		happyList.Add(0);
		fullList = new List<int>();
		fullList.Add(0);
		AddObjectives((ObjectiveTypes)i, objTypeToAchieve, SubTypeToAchieve, tempList, happyList, fullList, 4000);
		//
		i = (int)ObjectiveTypes.Productions;
		tempList = new List<int>();
		tempList.Add(1500);
		// Objective 54, graded by Objective54 on the sum of all production counters.
		AddObjectives((ObjectiveTypes)i, null, null, tempList, null, null, 4000);
		//
		i = (int)ObjectiveTypes.Productions;
		tempList = new List<int>();
		tempList.Add(5000);
		// Objective 55 is the last entry, graded by Objective55.
		AddObjectives((ObjectiveTypes)i, null, null, tempList, null, null, 10000);
	}
	#endregion

    #region Objectives
    /// <summary>
    /// Objective 0 needs at least 10 animals cured; InitBonus uses the same threshold to restore
    /// BonusActive[4].
    /// </summary>
    private bool Objective0() {
        if (AnimalManager.Instance.numberAnimalCured >= 10)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Objective 1 needs at least 50 cures, the target its catalogue entry shows.
    /// </summary>
    private bool Objective1() {
        if (AnimalManager.Instance.numberAnimalCured >= 50)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Objective 4 needs park dirt below 0.1 and every animal except Triceratops at clean 80 or
    /// more. With no animals only the dirt test applies.
    /// </summary>
    private bool Objective4() {
        if(GameManager.Instance.CurrentPlayer._dirtPercentage >= 0.1f)
        {
            return false;
        }
        foreach(Animal animal in AnimalManager.Instance.animals)
        {
            if (animal.clean < 80.0f && animal.type != Animal.Type.Triceratops)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Objective 5 needs every animal other than Triceratops at clean 90 or more; an empty park
    /// passes.
    /// </summary>
    private bool Objective5() {
        foreach (Animal animal in AnimalManager.Instance.animals)
        {
            if (animal.clean < 90.0f && animal.type != Animal.Type.Triceratops)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Objective 6 needs every animal, Triceratops included, at food 90 or more; an empty park
    /// passes.
    /// </summary>
    private bool Objective6() {
        foreach (Animal animal in AnimalManager.Instance.animals)
        {
            if (animal.food < 90)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Objective 13 counts filled inventory building slots among the first Datas.BuildingDesc.Count
    /// and needs at least 10.
    /// </summary>
    private bool Objective13() {
        int numberBuilding = 0;
        for (int i = 0; i < Datas.BuildingDesc.Count; ++i)
        {
            if (GameManager.Instance.CurrentPlayer.Inventory.Buildings[i]) //If not null
            {
                ++numberBuilding;
            }
        }
        if (numberBuilding >= 10)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Objective 14: Compso, Velo and Trex together number at least 10.
    /// </summary>
    private bool Objective14() {
        if (AnimalManager.Instance.animals.FindAll(animal => animal.type == Animal.Type.Compso).Count
            + AnimalManager.Instance.animals.FindAll(animal => animal.type == Animal.Type.Velo).Count
                + AnimalManager.Instance.animals.FindAll(animal => animal.type == Animal.Type.Trex).Count >=10)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Objective 15 needs more than 14 animals in the park and at least one Triceratops with
    /// happiness 90 or more.
    /// </summary>
    private bool Objective15() {
        if (AnimalManager.Instance.animals.Count > 14)
        {
            if (AnimalManager.Instance.animals.FindAll(animal => animal.type == Animal.Type.Triceratops && animal.happiness >= 90).Count >= 1)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Objective 24 needs more than 14 animals at happiness 90 or more, that is at least 15,
    /// matching its displayed target.
    /// </summary>
    private bool Objective24()
    {
        if (AnimalManager.Instance.animals.Count > 14)
        {
            if (AnimalManager.Instance.animals.FindAll(animal => animal.happiness >= 90).Count > 14)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Objective 33: Spino and Trex together number at least 10.
    /// </summary>
    private bool Objective33()
    {
        if (AnimalManager.Instance.animals.FindAll(animal => animal.type == Animal.Type.Spino || animal.type == Animal.Type.Trex).Count >= 10)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Objective 34: at least 100 animals sold across all subtypes.
    /// </summary>
    private bool Objective34()
    {
        int numberAnimalSold = 0;
        foreach (int number in AnimalManager.Instance.animalsSold)
        {
            numberAnimalSold += number;
        }
        if (numberAnimalSold >= 100)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Objective 35 needs more than 9, so at least 10, sales counted in animalsSoldLevel3.
    /// </summary>
    private bool Objective35()
    {
        int numberAnimalSold = 0;
        foreach (int number in AnimalManager.Instance.animalsSoldLevel3)
        {
            numberAnimalSold += number;
        }
        if (numberAnimalSold > 9)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Objective 36: production subtypes 0 and 1 together reach 50; Objective37 uses the same sum
    /// with 500.
    /// </summary>
    private bool Objective36()
    {
        if (GameManager.Instance.CurrentPlayer.ProductionRecolted[1] + GameManager.Instance.CurrentPlayer.ProductionRecolted[0] >= 50)
        {
            return true;
        }
        return false;
    }
    private bool Objective37()
    {
        if (GameManager.Instance.CurrentPlayer.ProductionRecolted[1] + GameManager.Instance.CurrentPlayer.ProductionRecolted[0] >= 500)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Objective 54 needs the sum of every production counter above 1499, that is at least 1500;
    /// Objective55 needs at least 5000.
    /// </summary>
    private bool Objective54()
    {
        int productionRecolted = 0;
        foreach (int number in GameManager.Instance.CurrentPlayer.ProductionRecolted)
        {
            productionRecolted += number;
        }
        if (productionRecolted > 1499)
        {
            return true;
        }
        return false;
    }
    private bool Objective55()
    {
        int productionRecolted = 0;
        foreach (int number in GameManager.Instance.CurrentPlayer.ProductionRecolted)
        {
            productionRecolted += number;
        }
        if (productionRecolted > 4999)
        {
            return true;
        }
        return false;
    }
    #endregion
    #region ConditionObjectives
    /// <summary>
    /// Unlocks objectives. Each condition whose objective still has status 0 and is not pending is
    /// tested, and each one that holds is appended to ListNextNumberObjectives with TimeIsActivable
    /// set to now, so it is offered no sooner than SecondsToWaitBeforeObjectiveDisplay seconds
    /// later. A queued entry is not re-tested, so an unlock is not withdrawn if the counters later
    /// drop.
    /// </summary>
    private void CheckConditionsObjectives()
    {
        bool isgood = false;
        if(ListConditionObjectives.Count != 0)
        {
            for (int i = 0; i < ListConditionObjectives.Count; ++i)
            {
                isgood = false;
                // Status 0 means neither accepted (1) nor completed (2). The Exists check prevents
                // duplicates, because this method runs once for every empty slot.
                if(ListConditionObjectives[i].TypeToAchieve != ObjectiveTypes.None && GameManager.Instance.CurrentPlayer.ObjectivesStatus[i] == 0  && !ListNextNumberObjectives.Exists(x => x == i)){
                    switch(ListConditionObjectives[i].TypeToAchieve)
                    {
                        case ObjectiveTypes.Animals:
                            // Typed conditions compare one counter with NumberToAchieve: animals
                            // of the subtype, building presence, production collected or animals
                            // sold.
                            if (AnimalManager.Instance.animals.FindAll(x => (int)x.type == ListConditionObjectives[i].SubTypeToAchieve).Count >= ListConditionObjectives[i].NumberToAchieve)
                            {
                                isgood = true;
                            }
                            break;
                        case ObjectiveTypes.Buildings:
                            if (GameManager.Instance.CurrentPlayer.Inventory.Buildings[ListConditionObjectives[i].SubTypeToAchieve] != null)
                            {
                                isgood = true;
                            }
                            break;
                        case ObjectiveTypes.Productions:
                            if (GameManager.Instance.CurrentPlayer.ProductionRecolted[ListConditionObjectives[i].SubTypeToAchieve] >= ListConditionObjectives[i].NumberToAchieve)
                            {
                                isgood = true;
                            }
                            break;
                        case ObjectiveTypes.SellAnimals:
                            if (AnimalManager.Instance.animalsSold[ListConditionObjectives[i].SubTypeToAchieve] >= ListConditionObjectives[i].NumberToAchieve)
                            {
                                isgood = true;
                            }
                            break;
                        default:
                            break;
                    }
                }else if(ListConditionObjectives[i].TypeToAchieve == ObjectiveTypes.None)
                {
                    // None rules apply the same status and pending guards before calling the
                    // hand-written rule for index i.
                    if (GameManager.Instance.CurrentPlayer.ObjectivesStatus[i] == 0 && !ListNextNumberObjectives.Exists(x => x == i) && ConditionObjectivesCheckerMore(i))
                    {
                        isgood = true;
                    }
                }
                if (isgood)
                {
                    ListNextNumberObjectives.Add(i);
                    tempConditionObjective = ListConditionObjectives[i];
                    tempConditionObjective.TimeIsActivable = System.DateTime.Now;
                    ListConditionObjectives[i] = tempConditionObjective;
                }
            }
        }
    }
    /// <summary>
    /// Dispatches hand-written unlock rules by index. The cases match the None entries of
    /// FillListConditionObjective (0 to 6, 13 to 15, 20, 24, 33 to 37, 54 and 55), and any other
    /// index returns false.
    /// </summary>
    public bool ConditionObjectivesCheckerMore(int objectiveNumber)
    {
        bool isGood = false;
        switch (objectiveNumber)
        {
            case 0:
                isGood = ConditionObjective0();
                break;
            case 1:
                isGood = ConditionObjective1();
                break;
            case 2:
                isGood = ConditionObjective2();
                break;
            case 3:
                isGood = ConditionObjective3();
                break;
            case 4:
                isGood = ConditionObjective4();
                break;
            case 5:
                isGood = ConditionObjective5();
                break;
            case 6:
                isGood = ConditionObjective6();
                break;
            case 13:
                isGood = ConditionObjective13();
                break;
            case 14:
                isGood = ConditionObjective14();
                break;
            case 15:
                isGood = ConditionObjective15();
                break;
            case 20:
                isGood = ConditionObjective20();
                break;
            case 24:
                isGood = ConditionObjective24();
                break;
            case 33:
                isGood = ConditionObjective33();
                break;
            case 34:
                isGood = ConditionObjective34();
                break;
            case 35:
                isGood = ConditionObjective35();
                break;
            case 36:
                isGood = ConditionObjective36();
                break;
            case 37:
                isGood = ConditionObjective37();
                break;
            case 54:
                isGood = ConditionObjective54();
                break;
            case 55:
                isGood = ConditionObjective55();
                break;
            default:
                isGood = false;
                break;
        }
        return isGood;
    }
    /// <summary>
    /// Fill conditions objectives
    /// </summary>
	public void FillListConditionObjective()
    {
        // Entry k unlocks objective k, so this list must keep the same order and length as
        // FillListObjective. None entries defer to ConditionObjectiveN; the others give the type,
        // subtype and threshold that CheckConditionsObjectives compares.
        AddConditionObjective(ObjectiveTypes.None, 0, 0);//Antigenous 10 (2)
        AddConditionObjective(ObjectiveTypes.None, 0, 0);//Antigenous 20 (3)
        AddConditionObjective(ObjectiveTypes.None, 0, 0);//Nombre Animaux 5 (4)
        AddConditionObjective(ObjectiveTypes.None, 0, 0);//Productions Totaux 50 (5)
        AddConditionObjective(ObjectiveTypes.None, 0, 0);//Saleté moyenne 25% (6)
        AddConditionObjective(ObjectiveTypes.None, 0, 0);//Saleté maximum 10% (7)
        AddConditionObjective(ObjectiveTypes.None, 0, 0);//Faim minimum 10% (8)
        // Buildings entries test presence only; their threshold of 1 is not read.
        AddConditionObjective(ObjectiveTypes.Buildings, 2, 1);//Alloseum
        AddConditionObjective(ObjectiveTypes.Buildings, 3, 1);//Dec Inv
        AddConditionObjective(ObjectiveTypes.Buildings, 4, 1);//Buzzmill
        AddConditionObjective(ObjectiveTypes.Buildings, 5, 1);//Cold House
        AddConditionObjective(ObjectiveTypes.Buildings, 6, 1);//player Network
        AddConditionObjective(ObjectiveTypes.Buildings, 8, 1);//RONG-Tchak~
        AddConditionObjective(ObjectiveTypes.None, 0, 0);//Batiments 9 (14)
        AddConditionObjective(ObjectiveTypes.None, 0, 0);//Batiments 10 (15)
        AddConditionObjective(ObjectiveTypes.None, 0, 0);//Batiments 11 (16)
        // Animals entries unlock at that many animals of the subtype; for example (Animals, 0, 6)
        // unlocks at six animals of subtype 0.
        AddConditionObjective(ObjectiveTypes.Animals, 1, 1);//Montega (17)
        AddConditionObjective(ObjectiveTypes.Animals, 0, 6);//Giraffe (18)
        AddConditionObjective(ObjectiveTypes.Animals, 2, 6);//wonko (19)
        AddConditionObjective(ObjectiveTypes.Animals, 7, 2);//2 nutri
        AddConditionObjective(ObjectiveTypes.None, 0, 0);//Animaux 6 (22)
        AddConditionObjective(ObjectiveTypes.Animals, 5, 1);//Ptera
        AddConditionObjective(ObjectiveTypes.Animals, 9, 2);//2velo
        AddConditionObjective(ObjectiveTypes.Animals, 6, 2);//2 Bouba
        AddConditionObjective(ObjectiveTypes.None, 0, 0);//Animaux 10 (26)
        AddConditionObjective(ObjectiveTypes.Animals, 3, 2);//2Trex
        AddConditionObjective(ObjectiveTypes.Animals, 4, 3);//3 Spino
        AddConditionObjective(ObjectiveTypes.Animals, 8, 3);//3 compso
        AddConditionObjective(ObjectiveTypes.Animals, 0, 2);//2 Montega
        AddConditionObjective(ObjectiveTypes.Animals, 1, 6);//6 Montega
        AddConditionObjective(ObjectiveTypes.Animals, 3, 6);//6 Trex
        AddConditionObjective(ObjectiveTypes.Animals, 2, 2);//2 Wonko
        AddConditionObjective(ObjectiveTypes.Animals, 0, 11);//11 Montega
        AddConditionObjective(ObjectiveTypes.None, 0, 0);//Productions Totaux 250 (37)
        AddConditionObjective(ObjectiveTypes.None, 0, 0);//Productions Totaux 1000 (38)
        AddConditionObjective(ObjectiveTypes.None, 0, 0);//Productions Totaux 2499 (39)
        AddConditionObjective(ObjectiveTypes.None, 0, 0);//Productions Totaux 1500 (40)
        AddConditionObjective(ObjectiveTypes.None, 0, 0);//Productions Totaux 4999 (41)
        // Productions entries compare ProductionRecolted[subtype]; SellAnimals entries below
        // compare animalsSold[subtype].
        AddConditionObjective(ObjectiveTypes.Productions, 2, 10);//Productions (42)
        AddConditionObjective(ObjectiveTypes.Productions, 2, 150);//Productions (43)
        AddConditionObjective(ObjectiveTypes.SellAnimals, 1, 1);//Animaux Montega (44)
        AddConditionObjective(ObjectiveTypes.SellAnimals, 1, 20);//Animaux Montega (45)
        AddConditionObjective(ObjectiveTypes.SellAnimals, 6, 15);//Animaux defaux-bichon (46)
        AddConditionObjective(ObjectiveTypes.SellAnimals, 6, 60);//Animaux defaux-bichon (47)
        AddConditionObjective(ObjectiveTypes.Productions, 4, 30);//Prod Meul de Fromage (48)
        AddConditionObjective(ObjectiveTypes.Productions, 4, 200);//Prod Meul de Fromage (49)
        AddConditionObjective(ObjectiveTypes.Productions, 3, 30);//Prod pain de glace (50)
        AddConditionObjective(ObjectiveTypes.Productions, 3, 200);//Prod pain de glace  (51)
        AddConditionObjective(ObjectiveTypes.SellAnimals, 8, 2);//Animaux vendeur legal (52)
        AddConditionObjective(ObjectiveTypes.SellAnimals, 8, 20);//Animaux vendeur legal (53)
        AddConditionObjective(ObjectiveTypes.SellAnimals, 5, 5);//Animaux Compso (54)
        AddConditionObjective(ObjectiveTypes.SellAnimals, 5, 50);//Animaux Compso (55)
        AddConditionObjective(ObjectiveTypes.SellAnimals, 9, 3);//Animaux Velo (56)
        AddConditionObjective(ObjectiveTypes.SellAnimals, 9, 16);//Animaux Velo (57)
        AddConditionObjective(ObjectiveTypes.None, 0, 0);//Animaux vendus total 100 (58)
        AddConditionObjective(ObjectiveTypes.None, 0, 0);//Animaux vendus total 500 (59)
    }

    /// <summary>
    /// Unlocks objective 0 after 5 cures, half the 10 it asks for.
    /// </summary>
    private bool ConditionObjective0()
    {
        if (AnimalManager.Instance.numberAnimalCured >= 5)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Unlocks objective 1 after 11 cures, one past objective 0's target.
    /// </summary>
    private bool ConditionObjective1()
    {
        if (AnimalManager.Instance.numberAnimalCured >= 11)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Unlocks objective 2 once the park holds 5 animals.
    /// </summary>
    private bool ConditionObjective2()
    {
        if (AnimalManager.Instance.animals.Count >= 5)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Unlocks objective 3 once all production counters sum to at least 50.
    /// </summary>
    private bool ConditionObjective3()
    {
        int productionRecolted = 0;
        foreach (int number in GameManager.Instance.CurrentPlayer.ProductionRecolted)
        {
            productionRecolted += number;
        }
        if (productionRecolted >= 50)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Unlocks cleaning objective 4 when park dirt reaches 0.25.
    /// </summary>
    private bool ConditionObjective4()
    {
        if (GameManager.Instance.CurrentPlayer._dirtPercentage >= 0.25f)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Unlocks objective 5 when any animal's clean value is 10 or less; an empty park does not
    /// qualify.
    /// </summary>
    private bool ConditionObjective5()
    {
        if (AnimalManager.Instance.animals.FindAll(animal => animal.clean <= 10.0f).Count > 0 && AnimalManager.Instance.animals.Count != 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Unlocks objective 6 when average happiness is below 10. The average uses integer division:
    /// happiness 5, 12 and 14 sum to 31, and 31 / 3 = 10, which does not qualify.
    /// </summary>
    private bool ConditionObjective6()
    {
        int happinessAverage = 0;
        if (AnimalManager.Instance.animals.Count > 0)
        {
            foreach (Animal animal in AnimalManager.Instance.animals)
            {
                happinessAverage += animal.happiness;
            }
            happinessAverage /= AnimalManager.Instance.animals.Count;
        }
        if (happinessAverage < 10 && AnimalManager.Instance.animals.Count != 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Unlocks objective 13 at 9 buildings, one short of its target of 10.
    /// </summary>
    private bool ConditionObjective13()
    {
        int numberBuilding = 0;
        for (int i = 0; i < Datas.BuildingDesc.Count; ++i)
        {
            if (GameManager.Instance.CurrentPlayer.Inventory.Buildings[i] != null) //If not null
            {
                ++numberBuilding;
            }
        }
        if (numberBuilding >= 9)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Unlocks objective 14 once Compso, Velo and Trex total at least 4.
    /// </summary>
    private bool ConditionObjective14()
    {
        if (AnimalManager.Instance.animals.FindAll(animal => animal.type == Animal.Type.Compso).Count
            + AnimalManager.Instance.animals.FindAll(animal => animal.type == Animal.Type.Velo).Count
                + AnimalManager.Instance.animals.FindAll(animal => animal.type == Animal.Type.Trex).Count >= 4)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Unlocks objective 15 at 5 animals.
    /// </summary>
    private bool ConditionObjective15()
    {
        if (AnimalManager.Instance.animals.Count >= 5)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Unlocks objective 20 once the park has at least one Stego and at least one Triceratops.
    /// </summary>
    private bool ConditionObjective20()
    {
        if (AnimalManager.Instance.animals.FindAll(animal => animal.type == Animal.Type.Stego).Count > 0)
        {
            if (AnimalManager.Instance.animals.FindAll(animal => animal.type == Animal.Type.Triceratops).Count > 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Unlocks objective 24 at 10 animals.
    /// </summary>
    private bool ConditionObjective24()
    {
        if (AnimalManager.Instance.animals.Count >= 10)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Unlocks objective 33 with at least 3 Spino and at least 3 Trex.
    /// </summary>
    private bool ConditionObjective33()
    {
        if (AnimalManager.Instance.animals.FindAll(animal => animal.type == Animal.Type.Spino).Count >= 3)
        {
            if (AnimalManager.Instance.animals.FindAll(animal => animal.type == Animal.Type.Trex).Count >= 3)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Unlocks objective 34 at 50 total sales, half its target.
    /// </summary>
    private bool ConditionObjective34()
    {
        int numberAnimalSold = 0;
        foreach (int number in AnimalManager.Instance.animalsSold)
        {
            numberAnimalSold += number;
        }
        if (numberAnimalSold >= 50)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Unlocks objective 35 after the first sale counted in animalsSoldLevel3.
    /// </summary>
    private bool ConditionObjective35(){
        int numberAnimalSold = 0;
        foreach (int number in AnimalManager.Instance.animalsSoldLevel3)
        {
            numberAnimalSold += number;
        }
        if (numberAnimalSold >=1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Unlocks objective 36 once production subtypes 0 and 1 total at least 4.
    /// </summary>
    private bool ConditionObjective36()
    {
        if (GameManager.Instance.CurrentPlayer.ProductionRecolted[1] + GameManager.Instance.CurrentPlayer.ProductionRecolted[0] >= 4)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Unlocks objective 37 once those two productions total at least 100.
    /// </summary>
    private bool ConditionObjective37()
    {
        if (GameManager.Instance.CurrentPlayer.ProductionRecolted[1] + GameManager.Instance.CurrentPlayer.ProductionRecolted[0] >= 100)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Unlocks objective 54 when total production exceeds 250, so at 251 or more.
    /// </summary>
    private bool ConditionObjective54()
    {
        int productionRecolted = 0;
        foreach (int number in GameManager.Instance.CurrentPlayer.ProductionRecolted)
        {
            productionRecolted += number;
        }
        if (productionRecolted > 250)
        {
            return true;
        }
        return false;
        
    }

    /// <summary>
    /// Unlocks objective 55 when total production exceeds 1800.
    /// </summary>
    private bool ConditionObjective55()
    {
        int productionRecolted = 0;
        foreach (int number in GameManager.Instance.CurrentPlayer.ProductionRecolted)
        {
            productionRecolted += number;
        }
        if (productionRecolted > 1800)
        {
            return true;
        }
        return false;
    }
    #endregion
    #region Bonus
    /// <summary>
    /// Re-applies flag rewards of completed bonus objectives after loading. Objectives 14, 21, 28
    /// and 31 set BonusActive slots 3, 2, 0 and 1, matching their BonusN methods, and 35 restores
    /// colorBonus. Building and animal rewards are not touched here; their BonusN methods grant
    /// them at completion. ObjectivesStatus needs at least 36 entries.
    /// </summary>
    private void InitBonus()
    {
        if(GameManager.Instance.CurrentPlayer.ObjectivesStatus[14] == 2)
        {
            GameManager.Instance.CurrentPlayer.Inventory.BonusActive[3] = true;
        }
        if(GameManager.Instance.CurrentPlayer.ObjectivesStatus[21] == 2)
        {
            GameManager.Instance.CurrentPlayer.Inventory.BonusActive[2] = true;
        }
        if(GameManager.Instance.CurrentPlayer.ObjectivesStatus[28] == 2)
        {
            GameManager.Instance.CurrentPlayer.Inventory.BonusActive[0] = true;
        }
        if(GameManager.Instance.CurrentPlayer.ObjectivesStatus[31] == 2)
        {
            GameManager.Instance.CurrentPlayer.Inventory.BonusActive[1] = true;
        }
        if(GameManager.Instance.CurrentPlayer.ObjectivesStatus[35] == 2)
        {
            AnimalManager.Instance.colorBonus = true;
        }
        // BonusActive[4] follows the cure count instead of objective 0's status, using the same
        // 10-cure threshold as Objective0.
        if(AnimalManager.Instance.numberAnimalCured >= 10)
        {
            GameManager.Instance.CurrentPlayer.Inventory.BonusActive[4] = true;
        }
    }
    /// <summary>
    /// Grants nothing by itself; BonusActive[4] is set by InitBonus from the cure count.
    /// </summary>
    private void Bonus0()
    {
    }

    /// <summary>
    /// Grants the building at inventory index 16. When a CameraTarget object exists, it saves that
    /// object's position and refocuses the camera on a fixed world point through
    /// FocusWithInterpolation. focusBonus then makes onConfirmation return the camera.
    /// </summary>
    private void Bonus13()
    {
        GameManager.Instance.CurrentPlayer.Inventory.AddBuilding(16, true);
        // Without a CameraTarget the building is still granted, but the camera stays put and
        // onConfirmation has nothing to restore.
        if (GameObject.Find("CameraTarget") != null)
        {
            cameraPosition = GameObject.Find("CameraTarget").transform.position;
            Camera.main.GetComponent<CameraController>().FocusWithInterpolation(new Vector3(3.55f, 0, 8.85f));
            focusBonus = true;
            // onConfirmation clears this flag again when the completion dialog closes.
            Camera.main.GetComponent<CameraController>().forceFocusEvenPause = true;
        }
    }

    /// <summary>
    /// Flag reward for objective 14, the same one InitBonus restores after loading.
    /// </summary>
    private void Bonus14()
    {
        GameManager.Instance.CurrentPlayer.Inventory.BonusActive[3] = true;
    }

    /// <summary>
    /// Grants building 14, sets every animal's happiness to 100, then refocuses the camera the same
    /// way Bonus13 does.
    /// </summary>
    private void Bonus15()
    {
        GameManager.Instance.CurrentPlayer.Inventory.AddBuilding(14, true);
        foreach (Animal animal in AnimalManager.Instance.animals)
        {
            animal.happiness = 100;
        }
        if (GameObject.Find("CameraTarget") != null)
        {
            cameraPosition = GameObject.Find("CameraTarget").transform.position;
            Camera.main.GetComponent<CameraController>().FocusWithInterpolation(new Vector3(8.1f, 0, 2.23f));
            focusBonus = true;
            Camera.main.GetComponent<CameraController>().forceFocusEvenPause = true;
        }
    }

    /// <summary>
    /// Grants building 10 and sets every Pterano's happiness to 100 before refocusing the camera.
    /// </summary>
    private void Bonus16()
    {
        GameManager.Instance.CurrentPlayer.Inventory.AddBuilding(10, true);
        foreach (Animal animal in AnimalManager.Instance.animals)
        {
            if (animal.type == Animal.Type.Pterano)
            {
                animal.happiness = 100;
            }        
        }
        if (GameObject.Find("CameraTarget") != null)
        {
            cameraPosition = GameObject.Find("CameraTarget").transform.position;
            Camera.main.GetComponent<CameraController>().FocusWithInterpolation(new Vector3(-5.94f, 0, 5.38f));
            focusBonus = true;
            Camera.main.GetComponent<CameraController>().forceFocusEvenPause = true;
        }
    }

    /// <summary>
    /// Grants building 12 and refocuses the camera.
    /// </summary>
    private void Bonus19()
    {
        GameManager.Instance.CurrentPlayer.Inventory.AddBuilding(12, true);
        if (GameObject.Find("CameraTarget") != null)
        {
            cameraPosition = GameObject.Find("CameraTarget").transform.position;
            Camera.main.GetComponent<CameraController>().FocusWithInterpolation(new Vector3(5.69f, 0, 1.57f));
            focusBonus = true;
            Camera.main.GetComponent<CameraController>().forceFocusEvenPause = true;
        }
    }

    /// <summary>
    /// Flag reward for objective 21, restored by InitBonus.
    /// </summary>
    private void Bonus21()
    {
        GameManager.Instance.CurrentPlayer.Inventory.BonusActive[2] = true;
    }

    /// <summary>
    /// Adds a TrexGirl named from localization, refocuses the camera on her and raises existing
    /// Trex animals' happiness to 100.
    /// </summary>
    private void Bonus22()
    {
        Animal newAnimal = AnimalManager.Instance.addAnimal(Animal.Type.TrexGirl, LocalizationManager.Instance.GetString(LocalizationID.LANG_ANIM_TREXGIRL), 2, 0);
        cameraPosition = GameObject.Find("CameraTarget").transform.position;
        Camera.main.GetComponent<CameraController>().forceFocusEvenPause = true;
        Camera.main.GetComponent<CameraController>().FocusWithInterpolation(newAnimal.transform.position);
        // Points the player's animal switcher at the new animal's index in AnimalManager's list.
        GameManager.Instance.CurrentPlayer.AnimalSwitcher._navigationIndex = AnimalManager.Instance.animals.FindIndex(x => x == newAnimal);
        // Closing the dialog returns the camera to cameraPosition, saved above.
        focusBonus = true;
        foreach (Animal animal in AnimalManager.Instance.animals)
        {
            if (animal.type == Animal.Type.Trex)
            {
                animal.happiness = 100;
            }
        }
    }

    /// <summary>
    /// Grants building 11, fills every Triceratops' food to 100 and refocuses the camera.
    /// </summary>
    private void Bonus23()
    {
        GameManager.Instance.CurrentPlayer.Inventory.AddBuilding(11, true);
        foreach (Animal animal in AnimalManager.Instance.animals)
        {
            if (animal.type == Animal.Type.Triceratops)
            {
                animal.food = 100;
            }        
        }
        if (GameObject.Find("CameraTarget") != null)
        {
            cameraPosition = GameObject.Find("CameraTarget").transform.position;
            Camera.main.GetComponent<CameraController>().FocusWithInterpolation(new Vector3(4.7f, 0, 3.6f));
            focusBonus = true;
            Camera.main.GetComponent<CameraController>().forceFocusEvenPause = true;
        }
    }

    /// <summary>
    /// Grants building 13 and refocuses the camera.
    /// </summary>
    private void Bonus24()
    {
        GameManager.Instance.CurrentPlayer.Inventory.AddBuilding(13, true);
        if (GameObject.Find("CameraTarget") != null)
        {
            cameraPosition = GameObject.Find("CameraTarget").transform.position;
            Camera.main.GetComponent<CameraController>().FocusWithInterpolation(new Vector3(3.16f, 0, -0.73f));
            focusBonus = true;
            Camera.main.GetComponent<CameraController>().forceFocusEvenPause = true;
        }
    }

    /// <summary>
    /// Adds a Dog, turns it 90 degrees about the world up axis and focuses the camera on its
    /// position.
    /// </summary>
    private void Bonus26()
    {
        Animal animal = AnimalManager.Instance.addAnimal(Animal.Type.Dog, string.Empty, 1, 0);
        animal.transform.Rotate(Vector3.up, 90f);
        if (GameObject.Find("CameraTarget") != null)
        {
            cameraPosition = GameObject.Find("CameraTarget").transform.position;
            Camera.main.GetComponent<CameraController>().forceFocusEvenPause = true;
            Camera.main.GetComponent<CameraController>().FocusWithInterpolation(animal.transform.position);
            focusBonus = true;
        }
    }

    /// <summary>
    /// Flag reward for objective 28, restored by InitBonus.
    /// </summary>
    private void Bonus28()
    {
        GameManager.Instance.CurrentPlayer.Inventory.BonusActive[0] = true;
    }

    /// <summary>
    /// Grants building 17 and refocuses the camera.
    /// </summary>
    private void Bonus30()
    {
        GameManager.Instance.CurrentPlayer.Inventory.AddBuilding(17, true);
        if (GameObject.Find("CameraTarget") != null)
        {
            cameraPosition = GameObject.Find("CameraTarget").transform.position;
            Camera.main.GetComponent<CameraController>().FocusWithInterpolation(new Vector3(2.28f, 0, -3.38f));
            focusBonus = true;
            Camera.main.GetComponent<CameraController>().forceFocusEvenPause = true;
        }
    }

    /// <summary>
    /// Flag reward for objective 31, restored by InitBonus.
    /// </summary>
    private void Bonus31()
    {
        GameManager.Instance.CurrentPlayer.Inventory.BonusActive[1] = true;
    }

    /// <summary>
    /// Grants building 15 and refocuses the camera.
    /// </summary>
    private void Bonus34()
    {
        GameManager.Instance.CurrentPlayer.Inventory.AddBuilding(15, true);
        if (GameObject.Find("CameraTarget") != null)
        {
            cameraPosition = GameObject.Find("CameraTarget").transform.position;
            Camera.main.GetComponent<CameraController>().FocusWithInterpolation(new Vector3(-12.24f, 0, -5.03f));
            focusBonus = true;
            Camera.main.GetComponent<CameraController>().forceFocusEvenPause = true;
        }
    }
    /// <summary>
    /// Colour reward for objective 35, restored by InitBonus.
    /// </summary>
    private void Bonus35()
    {
        AnimalManager.Instance.colorBonus = true;
    }
#endregion
}
