using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Animal care and farm life: feed, wash, clean, cure, the farm over game time, production, the
/// clock and the top bar, sound, the animal switcher and the camera.
/// </summary>
public class FarmLifeTests
{
	/// <summary>A new farm with its Compso, the intro tutorial skipped.</summary>
	private static Animal ToFarm()
	{
		GameRun.NewFarm();
		return AnimalManager.Instance.animals[0];
	}

	/// <summary>The lines of the last frame that hold the texture ("[name]") or style ("style=name").</summary>
	private static string[] Drawn(string token)
	{
		if (!token.StartsWith("style="))
			token = "[" + token + "]";
		return GameRun.Screen.Split('\n').Where(l => l.Split(' ').Contains(token)).ToArray();
	}

	/// <summary>x, y, width, height of a screen line.</summary>
	private static int[] Rect(string line)
	{
		return line.Split(' ').Skip(1).Take(4).Select(int.Parse).ToArray();
	}

	/// <summary>"X Y" of the centre of the last item drawn with that texture or style.</summary>
	private static string CenterOf(string token)
	{
		int[] r = Rect(Drawn(token).Last());
		return (r[0] + r[2] / 2) + " " + (r[1] + r[3] / 2);
	}

	/// <summary>A point of the world on the screen, in GUI coordinates.</summary>
	private static Vector2 Gui(Vector3 world)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(world);
		return new Vector2(p.x, Screen.height - p.y);
	}

	/// <summary>Drags the item drawn with that texture onto the animal's body, as a finger does.</summary>
	private static void Drag(string texture, Animal animal)
	{
		Vector2 body = Gui(animal.transform.TransformPoint(animal.GetComponent<SphereCollider>().center));
		GameRun.Do("down " + CenterOf(texture), string.Format(CultureInfo.InvariantCulture, "move {0:0} {1:0}", body.x, body.y), "up", "wait 0.1");
	}

	/// <summary>About that many game hours at x32 (ten frames an hour), then back to x1.</summary>
	private static void Hours(float hours)
	{
		GameRun.Do("click " + CenterOf("style=ForwardButton"), "wait " + (hours * 0.3f).ToString(CultureInfo.InvariantCulture), "click " + CenterOf("style=StopButton"));
	}

	[Fact]
	public void FeedingTakesItsOwnFoodFromTheStockWhileAnotherFoodPlaysTheWrongFoodSound()
	{
		Animal compso = ToFarm();
		Inventory stock = GameRun.Player.Inventory;
		GameRun.Do("click " + CenterOf("FeedTexture"), "wait 1");

		Drag("FoodTextures0", compso);
		Assert.Equal(new[] { 65, 80, 9 }, new[] { compso.food, compso.happiness, stock.Consumables[0] });
		Assert.Contains("\"x 9\"", Drawn("style=NumberPositive")[0]);

		// Plants are not a Compso's food: nothing eaten, nothing taken.
		Drag("FoodTextures1", compso);
		AudioSource effects = GameRun.Player.MusicManager.ExternalSource;
		Assert.True(effects.isPlaying);
		Assert.Equal("WrongFood", effects.clip.name);
		Assert.Equal(new[] { 65, 80, 10 }, new[] { compso.food, compso.happiness, stock.Consumables[1] });

		// The bacon (bonus food 0) is the Compso's own: it halves its production period.
		stock.BonusActive[0] = true;
		stock.ConsumablesBonus[0] = 1;
		GameRun.Do("wait 0.1");
		Assert.Contains("\"x 1\"", GameRun.Screen); // the stocks still show with a bonus food listed
		Drag("FoodTextures3", compso);
		Assert.True(compso.BonusActivate);
		Assert.Equal(new[] { 80, 100, 0 }, new[] { compso.food, compso.happiness, stock.ConsumablesBonus[0] });

		// The bone (bonus food 3) fills a meat eater.
		stock.BonusActive[3] = true;
		stock.ConsumablesBonus[3] = 1;
		compso.food = 40;
		compso.happiness = 40;
		GameRun.Do("wait 0.1");
		Drag("FoodTextures6", compso);
		Assert.Equal(new[] { 100, 100, 0 }, new[] { compso.food, compso.happiness, stock.ConsumablesBonus[3] });
	}

	[Fact]
	public void TheBrushWashesAnAnimalAndTheBroomCleansTheDirtyFarmWhoseCleanIconsPulse()
	{
		Animal compso = ToFarm();
		compso.clean = 40f;
		GameRun.Player._dirtPercentage = 0.8f;
		GameRun.Do("wait 0.5");
		// The red pulse is the icon drawn a second time over itself.
		Assert.Equal(2, Drawn("CleanAlone").Length);
		GameRun.Do("click " + CenterOf("CleanAlone"), "wait 1");
		Assert.Equal(2, Drawn("CleanFarmAlone").Length);

		Drag("CleanAnimalAlone", compso);
		Assert.Equal(90f, compso.clean);

		GameRun.Do("down " + CenterOf("CleanFarmAlone"), "move 640 250", "up", "wait 0.1");
		Assert.Equal(0.55f, GameRun.Player._dirtPercentage, 3);
		Assert.Single(Drawn("CleanAlone"));
		Assert.Single(Drawn("CleanFarmAlone"));
	}

	[Fact]
	public void TheRightMedicineCuresAndTheVaccineCuresAnyAnimalAndVaccinatesIt()
	{
		Animal compso = ToFarm();
		Inventory stock = GameRun.Player.Inventory;
		compso.sickness = Animal.Sickness.Sick;
		compso.SickCounter = 100f;
		compso.DiseaseDisplay(1);
		GameRun.Do("click " + CenterOf("style=RightArrow"), "click " + CenterOf("HealTexture"), "wait 1");
		Assert.Single(Drawn("DiseaseTextures0"));

		// The plants medicine does not cure a meat eater: it stays in the stock, counts no cure and
		// gives no tenth-cure bonus.
		AnimalManager.Instance.numberAnimalCured = 10;
		Drag("MedicineTextures1", compso);
		Assert.Equal(Animal.Sickness.Sick, compso.sickness);
		Assert.Equal(2, stock.Consumables[4]);
		Assert.Equal(10, AnimalManager.Instance.numberAnimalCured);
		Assert.Equal(0, stock.ConsumablesBonus[4]);

		GameRun.Do("click " + CenterOf("HealTexture"), "wait 1");
		Drag("MedicineTextures0", compso);
		Assert.Equal(Animal.Sickness.Healthy, compso.sickness);
		Assert.Equal(1, stock.Consumables[3]);
		GameRun.Do("wait 2.5");
		Assert.Empty(Drawn("DiseaseTextures0"));
		// On a healthy animal its own medicine does nothing.
		GameRun.Do("click " + CenterOf("HealTexture"), "wait 1");
		Drag("MedicineTextures0", compso);
		Assert.Equal(1, stock.Consumables[3]);
		Assert.Equal(11, AnimalManager.Instance.numberAnimalCured);

		stock.BonusActive[4] = true;
		stock.ConsumablesBonus[4] = 1;
		compso.sickness = Animal.Sickness.Epidemy;
		GameRun.Do("click " + CenterOf("HealTexture"), "wait 1");
		Drag("MedicineTextures3", compso);
		Assert.Equal(Animal.Sickness.Healthy, compso.sickness);
		Assert.True(compso.Vaccinated);
		Assert.Equal(0, stock.ConsumablesBonus[4]);
		Assert.Equal(new[] { 10, 10, 10, 1, 2, 2 }, stock.Consumables);
	}

	[Fact]
	public void OverGameTimeAnimalsGetHungryAndSadProduceGrowBreedAndLeaveAtZero()
	{
		Animal compso = ToFarm();
		Animal pterano = AnimalManager.Instance.addAnimal(Animal.Type.Pterano, "Petra", 1, 0);
		Animal trexGirl = AnimalManager.Instance.addAnimal(Animal.Type.TrexGirl, "Lola", 2, 0);
		Animal starving = AnimalManager.Instance.addAnimal(Animal.Type.Compso, "Bones", 1, 0);
		GameRun.Do("wait 0.1");
		// Each is one hour short of its next step; the farm is dirty.
		foreach (Animal animal in AnimalManager.Instance.animals)
			animal.HourCounter = 0f;
		compso.HoursBeforeLosingFood = 5;
		compso.HoursBeforeUpgrade = 11;
		pterano.HoursBeforeUpgrade = 23;
		trexGirl.HoursBeforeUpgrade = 47;
		starving.food = 5;
		starving.HoursBeforeLosingFood = 5;
		GameRun.Player._dirtPercentage = 0.8f;

		Hours(1.5f);
		Assert.Equal(new[] { 45, 45 }, new[] { compso.food, compso.happiness });
		Assert.Equal(5, GameRun.Player.XP);
		Assert.Equal(2, pterano.UpgradeLevel);
		Assert.Equal(3.6f, pterano.transform.localScale.x, 3);
		Assert.DoesNotContain(starving, AnimalManager.Instance.animals);
		Assert.Single(AnimalManager.Instance.animals, a => a.type == Animal.Type.Trex);
		string screen = GameRun.Screen;
		Assert.Contains("[ProductionTextures1]", screen);
		Assert.Contains("[UpgradeTexture]", screen);
		Assert.Contains("\"A baby T-rex is born on your farm!\"", screen);
	}

	[Fact]
	public void TheClockRunsAtTheChosenSpeedThroughDaysNightsAndSeasonsUnderTheTopBar()
	{
		Animal compso = ToFarm();
		Player player = GameRun.Player;
		GameRun.Do("click " + CenterOf("style=PlayButton"));
		Assert.Equal(8f, GameManager.Instance.TimeMultiplicator);
		float hour = player.currentHour;
		GameRun.Do("wait 1");
		Assert.Equal(0.8f, player.currentHour - hour, 2);
		GameRun.Do("click " + CenterOf("style=ForwardButton"));
		Assert.Equal(32f, GameManager.Instance.TimeMultiplicator);
		GameRun.Do("click " + CenterOf("style=StopButton"));
		Assert.Equal(1f, GameManager.Instance.TimeMultiplicator);

		// The money counts up to its new value; XP against the next level; the mood of the farm.
		Assert.Contains("[IconMoodNeutral]", GameRun.Screen);
		player.ChangeMoney(30);
		player.AddXP(30);
		compso.happiness = 80;
		GameRun.Do("wait 1.2");
		string screen = GameRun.Screen;
		Assert.Contains("style=label \"530\"", screen);
		Assert.Contains("style=label \"30 / 100\"", screen);
		Assert.Contains("[IconMoodHappy]", screen);
		Assert.DoesNotContain("[IconWarning]", screen);
		// A sad farm: the sad face, the warning, and no fast forward.
		compso.happiness = 10;
		GameRun.Do("wait 0.1");
		screen = GameRun.Screen;
		Assert.Contains("[IconMoodSad]", screen);
		Assert.Contains("[IconWarning]", screen);
		Assert.Contains("[ForwardButton.focused]", screen);
		Assert.Empty(Drawn("style=ForwardButton"));
		compso.happiness = 50;

		// Night darkens the farm and sends the animals to sleep.
		NightChanger farm = UnityEngine.Object.FindObjectOfType(typeof(NightChanger)) as NightChanger;
		Material ground = GameObject.Find("Ground").renderer.material;
		player.currentHour = 20.5f;
		GameRun.Do("wait 0.5");
		Assert.True(player.isNight());
		Assert.Equal(1f, farm._nightFactor);
		Assert.Equal(farm.NightColor.b, ground.color.b, 3);
		Assert.Contains(compso._currentAnimation, new[] { Animal.Animation.SleepIn, Animal.Animation.Sleep });

		// The last day of June gives way to July, the wet season, whose evening comes an hour earlier.
		player.currentMonth = 6;
		player.currentDay = 3;
		player.currentHour = 23.95f;
		GameRun.Do("wait 1");
		Assert.Equal(new[] { 7, 1 }, new[] { player.currentMonth, player.currentDay });
		Assert.Equal(Datas.Seasons.Wet, player.CurrentSeason);
		player.currentHour = 18.5f;
		GameRun.Do("wait 0.1");
		Assert.True(player.isNight());
		Assert.Equal(0.5f, farm._nightFactor, 1);
	}

	[Fact]
	public void TheFarmPlaysItsDayAndNightAmbienceAndItsEffectsAtTheirVolume()
	{
		ToFarm();
		Music music = GameRun.Player.MusicManager;
		GameManager.Instance.FxVolume = 0.4f;
		GameRun.Do("click " + CenterOf("style=PlayButton"));
		Assert.True(music.AmbianceDaySource.isPlaying);
		Assert.Equal("AmbianceDay0", music.AmbianceDaySource.clip.name);
		Assert.False(music.AmbianceNightSource.isPlaying);
		Assert.Equal(0.4f, music.AmbianceDaySource.volume);
		Assert.Equal("Clic", music.ExternalSource.clip.name);
		Assert.Equal(0.4f, music.ExternalSource.volume);

		GameRun.Player.currentHour = 20.5f;
		GameRun.Do("wait 0.5");
		Assert.True(music.AmbianceNightSource.isPlaying);
		Assert.Equal("AmbianceNight0", music.AmbianceNightSource.clip.name);
		GameRun.Do("wait 2");
		Assert.False(music.AmbianceDaySource.isPlaying); // the day ambience faded out

		// Morning: the day ambience again, and the sunrise.
		GameRun.Player.currentHour = 5.5f;
		GameRun.Do("wait 0.1");
		Assert.True(music.AmbianceDaySource.isPlaying);
		Assert.True(music.OneShot.isPlaying);
		Assert.Equal("Sunrise", music.OneShot.clip.name);
	}

	[Fact]
	public void TheSwitcherArrowsTakeTheCameraToTheNextAnimalWithItsGaugesAndOneFingerPansTheFarm()
	{
		Animal compso = ToFarm();
		Animal velo = AnimalManager.Instance.addAnimal(Animal.Type.Velo, "Vic", 1, 0);
		GameRun.Do("wait 0.1");
		velo.food = 0;
		velo.happiness = 0;
		GameRun.Do("click " + CenterOf("style=RightArrow"), "wait 0.1");
		Assert.Same(velo, AnimalManager.Instance.SelectedAnimal);
		// Gauges shown empty rise to the values.
		velo.food = 80;
		velo.happiness = 30;
		GameRun.Do("wait 1.5");
		Assert.True((Gui(velo.transform.position + Vector3.up * 0.25f) - new Vector2(640, 400)).magnitude < 30f);
		Assert.Contains("style=label \"Vic\"", GameRun.Screen);
		Assert.Equal(239, Rect(Drawn("AnimalJaugesFoodFull")[0])[2]);
		Assert.Equal(90, Rect(Drawn("AnimalJaugesHappinessFull")[0])[2]);

		// Past the last animal the arrow comes back to the first.
		GameRun.Do("click " + CenterOf("style=RightArrow"), "wait 0.1");
		Assert.Same(compso, AnimalManager.Instance.SelectedAnimal);
		Assert.True((Gui(compso.transform.position + Vector3.up * 0.25f) - new Vector2(640, 400)).magnitude < 30f);

		// The ground under the finger follows it.
		RaycastHit hit;
		Assert.True(Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(640, 400, 0)), out hit, 100f, 1 << 11));
		GameRun.Do("down 640 400", "move 600 390", "move 520 380", "up");
		Assert.True((Gui(hit.point) - new Vector2(520, 380)).magnitude < 1f);
	}

	[Fact]
	public void TwoFingersSpreadingZoomInAndOneTurningAroundTheOtherTurnsTheFarm()
	{
		ToFarm();
		Transform view = Camera.main.transform;
		Vector3 target = GameObject.Find("CameraTarget").transform.position;
		float distance = Vector3.Distance(view.position, target);
		GameRun.Do("down 0 560 400", "down 1 720 400", "move 0 558 400 1 760 400", "move 0 556 400 1 800 400", "move 0 554 400 1 840 400", "up 0", "up 1", "wait 0.5");
		Assert.True(Vector3.Distance(view.position, target) < distance - 1f);

		Vector3 forward = view.forward;
		GameRun.Do("down 0 560 400", "down 1 720 400", "move 0 560 401 1 720 360", "move 0 560 402 1 715 320", "move 0 560 403 1 705 280", "up 0", "up 1", "wait 0.5");
		Assert.True(Vector3.Angle(new Vector3(forward.x, 0, forward.z), new Vector3(view.forward.x, 0, view.forward.z)) > 5f);
	}

	[Fact]
	public void TheGhettoBlasterPlaysItsMusicOnceBuiltAtTheMusicVolume()
	{
		ToFarm();
		GameManager.Instance.MusicVolume = 0.3f;
		GameRun.Player.Inventory.AddBuilding((int)Datas.Buildings.GhettoBlaster, true);
		GameRun.Do("wait 1");
		MusicBlaster blaster = Object.FindObjectOfType(typeof(MusicBlaster)) as MusicBlaster;
		Assert.True(blaster.musicBlasterSource.isPlaying);
		Assert.Equal(0.3f, blaster.musicBlasterSource.volume);
	}

	/// <summary>UpdateHappiness tests happiness + points, not food + points.</summary>
	[Fact]
	public void AFedButSadAnimalShowsTheSadIconWhenItsMoodFallsFurther()
	{
		ToFarm();
		Animal trexGirl = AnimalManager.Instance.addAnimal(Animal.Type.TrexGirl, "Lola", 2, 0);
		GameRun.Do("wait 0.1", "click " + CenterOf("style=RightArrow"));
		Assert.Empty(Drawn("AnimalMoodTextures1"));
		// Well fed, already sad, and dirty, which costs her a point of mood an hour.
		trexGirl.food = 80;
		trexGirl.happiness = 25;
		trexGirl.clean = 10f;
		Hours(1.5f);
		Assert.True(trexGirl.happiness < 25);
		Assert.Single(Drawn("AnimalMoodTextures1"));
	}

	/// <summary>Contaminate looks at its target's Vaccinated, not the carrier's.</summary>
	[Fact]
	public void AContagiousIllnessPassesOverAVaccinatedNeighbourToTheNextAnimal()
	{
		Animal carrier = ToFarm();
		Animal vaccinated = AnimalManager.Instance.addAnimal(Animal.Type.Compso, "Tom", 1, 0);
		Animal next = AnimalManager.Instance.addAnimal(Animal.Type.Compso, "Max", 1, 0);
		GameRun.Do("wait 0.1");
		carrier.transform.position = new Vector3(-3f, 0f, 0f);
		vaccinated.transform.position = new Vector3(-3f, 0f, 1f);
		next.transform.position = new Vector3(-3f, 0f, 3f);
		vaccinated.Vaccinated = true;
		// Half a second before it has 30 seconds to live, it spreads.
		carrier.sickness = Animal.Sickness.Contagious;
		carrier.SickCounter = 30.5f;
		carrier.HasContaminated = false;
		GameRun.Do("wait 1");
		Assert.Equal(Animal.Sickness.Healthy, vaccinated.sickness);
		Assert.Equal(Animal.Sickness.Contagious, next.sickness);
	}

	/// <summary>
	/// The closing animation builds the heal list under the heal button, and counts only the bonus
	/// foods that are shown.
	/// </summary>
	[Fact]
	public void AClosingSubmenuShrinksItsOwnIconsInPlace()
	{
		ToFarm();
		// Picking a medicine closes the heal submenu: its icons shrink away.
		GameRun.Do("click " + CenterOf("HealTexture"), "wait 1");
		GameRun.Do("down " + CenterOf("MedicineTextures0"));
		Assert.Single(Drawn("MedicineTextures2"));
		GameRun.Do("up", "wait 1");

		// The clean submenu's items are no stock: nothing is drawn while it closes.
		GameRun.Do("click " + CenterOf("CleanAlone"), "wait 1");
		Assert.Single(Drawn("CleanAnimalAlone"));
		GameRun.Do("click " + CenterOf("CleanAlone"));
		Assert.Empty(Drawn("CleanAnimalAlone"));
		GameRun.Do("wait 1");

		// With only the bone among the bonus foods, it closes where it stood, above the three foods.
		GameRun.Player.Inventory.BonusActive[3] = true;
		GameRun.Player.Inventory.ConsumablesBonus[3] = 2;
		GameRun.Do("click " + CenterOf("FeedTexture"), "wait 1");
		string open = Drawn("FoodTextures6").Single();
		GameRun.Do("click " + CenterOf("FeedTexture"));
		Assert.Equal(open, Drawn("FoodTextures6").Single());
	}
}
