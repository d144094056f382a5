using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Goals, newspaper events, the intro tutorial and its later hints, and the statistics.
/// </summary>
public class GoalsEventsTests
{
	/// <summary>Runs frames until the condition holds, at most the given game seconds.</summary>
	private static void WaitUntil(Func<bool> condition, float seconds)
	{
		for (float t = 0; t < seconds && !condition(); t += 0.1f)
			GameRun.Do("wait 0.1");
		Assert.True(condition());
	}

	/// <summary>Drags from a bottom-bar item to the animal on screen, as a finger does.</summary>
	private static void DragTo(string from, Animal animal)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(animal.transform.position);
		GameRun.Do("down " + from, "move 500 450", "move " + (int)p.x + " " + (int)(UnityEngine.Screen.height - p.y), "up", "wait 0.5");
	}

	/// <summary>
	/// Runs at fast forward until the condition holds, with a well fed, vaccinated Compso on a
	/// farm kept swept: its care does not bring time back to its normal speed.
	/// </summary>
	private static void FastForwardUntil(Func<bool> condition, float seconds)
	{
		Animal compso = AnimalManager.Instance.animals[0];
		compso.Vaccinated = true;
		compso.food = compso.happiness = 100;
		GameRun.Do("click 1188 66");
		for (float t = 0; t < seconds && !condition(); t += 0.1f)
		{
			GameRun.Player._dirtPercentage = 0;
			GameRun.Do("wait 0.1");
		}
		Assert.True(condition());
	}

	private static Objectives Goals { get { return UnityEngine.Object.FindObjectOfType(typeof(Objectives)) as Objectives; } }

	private static string Today { get { Player p = GameRun.Player; return p.currentMonth + "/" + p.currentDay; } }

	private static string Factors
	{
		get
		{
			Player p = GameRun.Player;
			return string.Join(",", p.AnimalFactorProduction.Concat(p.ItemPricesFactors).Concat(p.BonusItemPricesFactor).Concat(p.ProductionPricesFactor)
				.Concat(p.AnimalPricesFactor).Concat(p.AnimalSellPricesFactor));
		}
	}

	[Fact]
	public void AGoalIsOfferedWhenItsConditionHoldsAndOnceDoneGivesItsXp()
	{
		GameRun.NewFarm();
		Goals.SecondsToWaitBeforeObjectiveDisplay = 0;
		GameRun.Player._dirtPercentage = 0.3f;
		GameRun.Do("wait 0.2");
		string offer = GameRun.Screen;
		Assert.Contains("style=Titles \"New goal!\"", offer);
		Assert.Contains("\"Clean up the farm and keep your animals clean.\"", offer);
		Assert.Contains("style=HayButtonDry \"OK\"", offer);
		Assert.True(GameManager.Instance.IsPaused);

		// No: the goal is held back while its refusal time runs.
		GameRun.Do("click CrossIcon", "wait 3");
		Assert.False(GameManager.Instance.IsPaused);
		Assert.DoesNotContain("New goal!", GameRun.Screen);
		Goals.SecondsToWaitIfObjectiveDeclined = 0;
		GameRun.Do("wait 0.2");
		Assert.Contains("\"Clean up the farm and keep your animals clean.\"", GameRun.Screen);

		// Yes: its slot in the goals bar (buildings) holds it.
		GameRun.Do("click OK", "wait 0.2");
		Assert.Equal(4, Goals.activeObjectives[1]);
		Assert.Equal(1, GameRun.Player.ObjectivesStatus[4]);
		Assert.Contains("Button 40 347 80 80 style=ConstructionSkin", GameRun.Screen);

		// The broom on the ground cleans the farm: the goal is done.
		GameRun.Do("click CleanAlone", "wait 0.5", "down 436 530", "move 500 450", "move 640 300", "up", "wait 0.2");
		Assert.Contains("\"Goal reached!\\nYou earn 250 XP.\"", GameRun.Screen);
		Assert.Equal(250, GameRun.Player.XP);
		Assert.Equal(2, GameRun.Player.ObjectivesStatus[4]);
		GameRun.Do("click OK", "wait 0.2");
		Assert.False(GameManager.Instance.IsPaused);
		Assert.DoesNotContain("ConstructionSkin", GameRun.Screen);
	}

	[Fact]
	public void CompletedGoalsGiveTheirBonusAndTheLastOnesTheWin()
	{
		GameRun.NewFarm();
		Player player = GameRun.Player;
		AnimalManager animals = AnimalManager.Instance;
		// Every goal done but goal 55 and the five below, which are accepted.
		for (int i = 0; i < 55; i++)
			player.ObjectivesStatus[i] = 2;
		int[] accepted = { 26, 22, 28, 13, 35 };
		foreach (int goal in accepted)
			player.ObjectivesStatus[goal] = 1;

		// The Dog, for six Stegos.
		Goals.activeObjectives[0] = 26;
		for (int i = 0; i < 6; i++)
			animals.addAnimal(Animal.Type.Stego, "S" + i, 1, 0);
		GameRun.Do("wait 0.2");
		Assert.Contains("Bonus: Dog!", GameRun.Screen);
		GameRun.Do("click OK", "wait 0.2");
		Assert.Contains(animals.animals, a => a.type == Animal.Type.Dog);

		// The TrexGirl, for the T-rex pen and five fed T-rexes.
		Goals.activeObjectives[0] = 22;
		player.Inventory.AddBuilding((int)Datas.Buildings.TrexPen, false);
		for (int i = 0; i < 5; i++)
			animals.addAnimal(Animal.Type.Trex, "T" + i, 1, 0).food = 100;
		GameRun.Do("wait 0.2");
		Assert.Contains("Bonus: T-rex girl!", GameRun.Screen);
		GameRun.Do("click OK", "wait 0.2");
		Assert.Contains(animals.animals, a => a.type == Animal.Type.TrexGirl);

		// A bonus item, bacon, for five happy Compsos.
		Goals.activeObjectives[0] = 28;
		for (int i = 0; i < 4; i++)
			animals.addAnimal(Animal.Type.Compso, "C" + i, 1, 0);
		foreach (Animal compso in animals.animals.FindAll(a => a.type == Animal.Type.Compso))
			compso.happiness = 100;
		GameRun.Do("wait 0.2");
		Assert.Contains("Bonus: Bacon!", GameRun.Screen);
		GameRun.Do("click OK", "wait 0.2");
		Assert.True(player.Inventory.BonusActive[0]);

		// A building, the communication station, for ten buildings.
		Goals.activeObjectives[1] = 13;
		for (int b = 0; b < 9; b++)
			player.Inventory.AddBuilding(b, false);
		GameRun.Do("wait 0.2");
		Assert.Contains("Bonus: Communication station!", GameRun.Screen);
		GameRun.Do("click OK", "wait 0.2");
		Assert.NotNull(player.Inventory.Buildings[(int)Datas.Buildings.CommunicationStation]);

		// The fifth colour, for ten full-grown animals sold; with it 55 goals are done: the win.
		Goals.activeObjectives[2] = 35;
		animals.animalsSoldLevel3[1] = 10;
		GameRun.Do("wait 0.2");
		Assert.Contains("Bonus: Fun colours!", GameRun.Screen);
		GameRun.Do("click OK", "wait 0.2");
		Assert.True(animals.colorBonus);
		Assert.Contains("\"Congratulations!\\n \\nYou have reached every goal: your dino farm is the best in the land!\"", GameRun.Screen);
		Assert.True(player.allObjectivesDone);
	}

	[Fact]
	public void ANewspaperEventStartsOnItsDayWithItsEffectAndEndsByUndoingIt()
	{
		GameRun.NewFarm();
		Player player = GameRun.Player;
		// The new farm's first event is two days ahead.
		int[] scheduled = Enumerable.Range(0, Datas.EventTitles.Count).Where(i => player.EventsActiveDate[i] != null).ToArray();
		Assert.Single(scheduled);
		int news = scheduled[0];
		Assert.Equal(new DateTime(2013, 1, 3), player.EventsActiveDate[news]);

		// The next day a new season for the events: more of them get their dates, which are
		// taken back here so that only the first one runs.
		FastForwardUntil(() => Today == "1/2", 10);
		Assert.True(player.EventsActiveDate.Count(d => d != null) > 1);
		for (int i = 0; i < Datas.EventTitles.Count; i++)
			if (i != news)
				player.EventsActiveDate[i] = null;
		string before = Factors;

		FastForwardUntil(() => GameManager.Instance.IsPaused, 10);
		Assert.Equal("1/3", Today);
		GameRun.Do("wait 2");
		string paper = GameRun.Screen;
		Assert.Contains("[Newspaper]", paper);
		Assert.Contains("style=title \"" + LocalizationManager.Instance.GetString(Datas.EventTitles[news]) + "\"", paper);
		Assert.NotEqual(before, Factors);

		GameRun.Do("click 640 400", "wait 0.2");
		Assert.DoesNotContain("[Newspaper]", GameRun.Screen);
		Assert.False(GameManager.Instance.IsPaused);
		FastForwardUntil(() => player.EventsDayLeft[news] == -1, 30);
		Assert.Equal(before, Factors);

		// Once its wait after (half a year from its start) is over, it can be drawn again.
		Assert.Equal(new DateTime(2013, 1, 3), player.EventsActiveDate[news]);
		// The other events' newspapers are closed as they come.
		for (int n = 0; n < 20 && player.EventsDayLeft[news] != 0; n++)
		{
			FastForwardUntil(() => player.EventsDayLeft[news] == 0 || GameManager.Instance.IsPaused, 300);
			GameRun.Do("wait 2", "click 640 400", "wait 0.2");
		}
		Assert.Equal(0, player.EventsDayLeft[news]);
		Assert.Equal("8/1", Today);
	}

	[Fact]
	public void EventsDueTheSameDayAllStartAndAllEnd()
	{
		GameRun.NewFarm();
		Player player = GameRun.Player;
		// A saved farm whose events "books" (the price of fish) and "hype" (plants and plant
		// medicine) both start tomorrow, and no other.
		for (int i = 0; i < Datas.EventTitles.Count; i++)
			player.EventsActiveDate[i] = null;
		player.EventsActiveDate[5] = player.EventsActiveDate[11] = new DateTime(2013, 1, 2);
		GameRun.Do("click QuitTexture", "wait 0.5", "click Save", "wait 0.5", "click OK");
		GameRun.Start(GameRun.SaveDir);
		GameRun.Do("wait 15", "click Continue", "wait 10");
		player = GameRun.Player;
		string before = Factors;

		FastForwardUntil(() => GameManager.Instance.IsPaused, 10);
		Assert.Equal("1/2", Today);
		Assert.Equal(3, player.EventsDayLeft[5]);
		Assert.Equal(3, player.EventsDayLeft[11]);
		Assert.Equal(new[] { 100, 200, 200, 100, 200, 100 }, player.ItemPricesFactors);
		// Their newspapers one after the other.
		GameRun.Do("wait 2");
		Assert.Contains("\"" + LocalizationManager.Instance.GetString(Datas.EventTitles[5]) + "\"", GameRun.Screen);
		GameRun.Do("click 640 400", "wait 2");
		Assert.Contains("\"" + LocalizationManager.Instance.GetString(Datas.EventTitles[11]) + "\"", GameRun.Screen);
		GameRun.Do("click 640 400", "wait 0.2");
		Assert.False(GameManager.Instance.IsPaused);

		// Saved on their first day, they still run once the farm is loaded again.
		GameRun.Do("click QuitTexture", "wait 0.5", "click Save", "wait 0.5", "click OK");
		GameRun.Start(GameRun.SaveDir);
		GameRun.Do("wait 15", "click Continue", "wait 10");
		player = GameRun.Player;
		Assert.Equal("1/2", Today);
		Assert.Equal(new[] { 100, 200, 200, 100, 200, 100 }, player.ItemPricesFactors);

		// Both last three days and end together.
		FastForwardUntil(() => player.EventsDayLeft[5] == -1, 30);
		Assert.Equal("2/2", Today);
		Assert.Equal(-1, player.EventsDayLeft[11]);
		Assert.Equal(before, Factors);
	}

	[Fact]
	public void EventsTwoDaysAheadKeepTheLastDaysOfTheYear()
	{
		GameRun.NewFarm();
		Player player = GameRun.Player;
		// The first event of a farm is put two days ahead on the 3-day-month calendar.
		player.currentMonth = 11;
		EventManager.Instance.FirstTimeEvent();
		Assert.Contains((DateTime?)new DateTime(2013, 11, 3), player.EventsActiveDate);
		player.currentMonth = 12;
		EventManager.Instance.FirstTimeEvent();
		Assert.Contains((DateTime?)new DateTime(2013, 12, 3), player.EventsActiveDate);
	}

	/// <summary>The guide's text on screen, or null.</summary>
	private static string GuideText()
	{
		string line = GameRun.Screen.Split('\n').FirstOrDefault(l => l.Contains("style=Didacticiel \""));
		return line == null ? null : line.Substring(line.IndexOf('"') + 1).TrimEnd('"');
	}

	[Fact]
	public void TheIntroTutorialGoesStepByStepEachWaitingForItsAction()
	{
		GameRun.StartWithProfile("Ann");
		GameRun.NewGame();
		Animal compso = AnimalManager.Instance.animals[0];
		GameRun.Do("click 640 400", "wait 3");
		Assert.Equal("Here is your first animal, a Compso. Let's take care of it.", GuideText());
		GameRun.Do("click 640 400", "wait 3");
		Assert.Equal("It is hungry. Tap the feed button.", GuideText());
		Assert.True(GameManager.Instance.IsPaused);

		// The window goes and the game runs until the feed button; another button does not do.
		GameRun.Do("click 640 400", "wait 0.5");
		Assert.Null(GuideText());
		Assert.False(GameManager.Instance.IsPaused);
		Assert.Contains("[RedArrow]", GameRun.Screen);
		GameRun.Do("click CleanAlone", "wait 0.5");
		Assert.Null(GuideText());
		GameRun.Do("click FeedTexture", "wait 0.5");
		Assert.Equal("Now drag the meat onto your Compso.", GuideText());

		GameRun.Do("click 640 400", "wait 0.5");
		DragTo("334 632", compso);
		Assert.Equal("Yum! Keep feeding it until its food gauge is full.", GuideText());
		GameRun.Do("click 640 400", "wait 0.5");
		DragTo("334 632", compso);
		DragTo("334 632", compso);
		Assert.Null(GuideText());
		DragTo("334 632", compso);
		Assert.Equal(100, compso.food);
		Assert.Equal("Eating makes animals dirty. Tap the clean button.", GuideText());

		GameRun.Do("click 640 400", "wait 0.5", "click CleanAlone", "wait 0.5");
		Assert.Equal("Drag the brush and rub it over your Compso.", GuideText());
		GameRun.Do("click 640 400", "wait 0.5");
		DragTo("436 632", compso);
		DragTo("436 632", compso);
		Assert.Equal("A happy Compso gives milk. Tap play or fast forward to speed up time.", GuideText());

		GameRun.Do("click 640 400", "wait 0.5", "click 1188 66");
		WaitUntil(() => GuideText() != null, 20);
		Assert.Equal("Your Compso has given milk! Tap the icon to collect it.", GuideText());
		// The milk flies from the Compso to where it can be picked up; a tap puts it in the stock.
		GameRun.Do("click 640 400", "wait 4", "click ProductionTextures1", "wait 0.5");
		Assert.Equal(1, GameRun.Player.Inventory.Production[1]);
		Assert.Equal(1, GameRun.Player.ProductionRecolted[1]);
		Assert.Equal("Collect", GameRun.Player.MusicManager.ExternalSource.clip.name);
		Assert.DoesNotContain("[ProductionTextures1]", GameRun.Screen);
		Assert.Equal("Now let's sell it. Tap the shop button.", GuideText());

		GameRun.Do("click 640 400", "wait 0.5", "click ShopTexture", "wait 0.5");
		Assert.Equal("Open the Sell tab.", GuideText());
		GameRun.Do("click 640 400", "wait 0.5", "click Sell", "wait 0.5");
		Assert.Contains("style=Titles \"Milk\"", GameRun.Screen);
		GameRun.Do("click 433 574", "wait 0.5");
		Assert.Equal("Well done! Now buy 10 meat for your Compso.", GuideText());
		GameRun.Do("click 640 400", "wait 0.5", "click 543 574", "wait 0.5");
		Assert.Equal(16, GameRun.Player.Inventory.Consumables[0]);
		Assert.Equal("Last step: tap the fair button to buy new animals.", GuideText());

		GameRun.Do("click 640 400", "wait 0.5", "click FairTexture", "wait 0.5");
		Assert.False(MenuManager.Instance.IsplayingIntroTuto);
		Assert.Null(GameObject.Find("TutoWindow"));
		Assert.Contains("style=Titles \"Compso\"", GameRun.Screen);
	}

	/// <summary>Opens the bottom bar's submenu (0 feed, 1 clean) if it is not, and drags its item to the animal.</summary>
	private static void Give(int menu, string item, Animal animal)
	{
		if (GameRun.Player.BottomBar.currentButtonClicked != menu)
			GameRun.Do("click " + (menu == 0 ? "FeedTexture" : "CleanAlone"), "wait 0.5");
		DragTo(item, animal);
	}

	private static string CleanHint { get { return LocalizationManager.Instance.GetString(Datas.DidacticielMessage[14]); } }

	[Fact]
	public void LaterHintsComeNoMoreOftenThanTheIntervalAndStopAtTheirCount()
	{
		// Skipped, the intro tutorial is gone and the game runs.
		GameRun.NewFarm();
		Assert.Null(GuideText());
		Assert.False(MenuManager.Instance.IsplayingIntroTuto);
		Assert.False(GameManager.Instance.IsPaused);

		// A dirty Compso is fed; the hint to clean it was given once before, and comes at most
		// every 5 s.
		Player player = GameRun.Player;
		Animal compso = AnimalManager.Instance.animals[0];
		compso.clean = 10;
		player.intervallBetweenDidacticielMessage = 5;
		player.DidacticielMessagesDisplayed[14] = 1;
		GameRun.Do("wait 6");
		Give(0, "334 632", compso);
		// It shows 20 s later, until tapped.
		GameRun.Do("wait 18");
		Assert.Null(GuideText());
		GameRun.Do("wait 5");
		Assert.EndsWith(CleanHint, GuideText());
		Assert.True(GameManager.Instance.IsPaused);
		GameRun.Do("click 640 400", "wait 0.5");
		Assert.Null(GuideText());

		// Fed again at once: too soon for the hint.
		Give(0, "334 632", compso);
		Assert.Equal(2, player.DidacticielMessagesDisplayed[14]);
		GameRun.Do("wait 6");
		Give(0, "334 632", compso);
		GameRun.Do("wait 23");
		Assert.EndsWith(CleanHint, GuideText());
		GameRun.Do("click 640 400", "wait 0.5");

		// Its third time was its last.
		GameRun.Do("wait 6");
		Give(0, "334 632", compso);
		GameRun.Do("wait 23");
		Assert.Null(GuideText());
		Assert.Equal(3, player.DidacticielMessagesDisplayed[14]);
	}

	[Fact]
	public void AHintWhoseCauseIsGoneByItsTurnIsDropped()
	{
		GameRun.NewFarm();
		Player player = GameRun.Player;
		Animal compso = AnimalManager.Instance.animals[0];
		compso.clean = 10;
		player.intervallBetweenDidacticielMessage = 5;
		GameRun.Do("wait 6");
		Give(0, "334 632", compso);
		Assert.Equal(1, player.DidacticielMessagesDisplayed[14]);
		// Brushed clean before the hint's 20 s are over.
		Give(1, "436 632", compso);
		Give(1, "436 632", compso);
		Assert.Equal(100, compso.clean);
		GameRun.Do("wait 23");
		Assert.Null(GuideText());
		Assert.Null(GameObject.Find("TutoWindow"));
	}

	[Fact]
	public void TheTopBarOpensTheFarmsStatisticsAndTheAnimalsListWhoseMagnifierShowsOne()
	{
		GameRun.NewFarm();
		GameRun.Player.ProductionRecolted[1] = 4;
		AnimalManager.Instance.animalsSold[0] = 2;
		// The XP block.
		GameRun.Do("click 428 62", "wait 0.2");
		string farm = GameRun.Screen;
		Assert.Contains("style=Titles \"Ann's farm\"", farm);
		Assert.Contains("style=StatisticLabelItalic \"1/1/2013 ", farm);
		Assert.Contains("\"Level: 0\"", farm);
		Assert.Contains("\"Experience: 0\"", farm);
		Assert.Contains("\"Animals: 1\"", farm);
		Assert.Contains("\"Products collected: 4\"", farm);
		Assert.Contains("\"Animals sold: 2\"", farm);
		Assert.True(GameManager.Instance.IsPaused);
		GameRun.Do("click CrossIcon", "wait 0.2");
		Assert.DoesNotContain("Ann's farm", GameRun.Screen);
		Assert.False(GameManager.Instance.IsPaused);

		// The mood gauge.
		Animal compso = AnimalManager.Instance.animals[0];
		GameRun.Do("click 838 62", "wait 0.2");
		string list = GameRun.Screen;
		Assert.Contains("style=Titles \"Ann's animals\"", list);
		Assert.Contains("style=StatisticLabel \"" + compso.name + "\"", list);
		Assert.Contains("style=StatisticLabelTable \"50%\"", list);
		Assert.Contains("Button 913 321 52 53 style=LoupeButton", list);
		Vector3 from = Camera.main.transform.position;
		GameRun.Do("click 939 347", "wait 2");
		Assert.DoesNotContain("Ann's animals", GameRun.Screen);
		Assert.False(GameManager.Instance.IsPaused);
		Vector3 to = Camera.main.transform.position;
		Assert.True(Vector3.Distance(to, compso.transform.position) < Vector3.Distance(from, compso.transform.position) / 2);
	}
}
