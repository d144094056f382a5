using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The main menu and the saves it rests on, run as a user runs them.
/// </summary>
public class MainMenuTests
{
	const string ExistsDialog = "\"This name is already taken.\"";

	/// <summary>A restart on the same save folder, up to the main menu.</summary>
	private static void Restart()
	{
		GameRun.Start(GameRun.SaveDir);
		GameRun.Do("wait 15");
	}

	/// <summary>From the main menu: Profiles, New, a name typed on the keyboard, Create.</summary>
	private static void AddProfile(string name)
	{
		GameRun.Do("click Profiles", "wait 1", "click New", "wait 1", "click TextBox", "type " + name, "key Return", "click Create", "wait 1");
	}

	/// <summary>From the farm: the pause menu's Quit, confirmed (it saves the farm), back to the main menu.</summary>
	private static void QuitFarm()
	{
		GameRun.Do("click QuitTexture", "wait 1", "click Quit", "wait 1", "click OK", "wait 10");
	}

	[Fact]
	public void CreateProfileRefusesEmptyAndTakenNamesAndOffersCancelFromProfiles()
	{
		GameRun.Start();
		GameRun.Do("wait 15");
		string window = GameRun.Screen;
		Assert.DoesNotContain("\"Cancel\"", window);

		// With no name, Create is inactive and Return makes no profile.
		Assert.Contains("Label 252 504 213 107 style=HayLongButtonInactiveDry \"Create\"", window);
		GameRun.Do("key Return", "click Create", "wait 1");
		Assert.Contains("\"New profile\"", GameRun.Screen);
		Assert.Empty(GameManager.Instance.Player);

		GameRun.Do("click TextBox", "type Ann", "key Return", "click Create", "wait 1");

		// From Profiles > New the window has a Cancel button.
		GameRun.Do("click Profiles", "wait 1", "click New", "wait 1");
		window = GameRun.Screen;
		Assert.Contains("Button 397 504 214 107 style=HayLongButtonDry \"Cancel\"", window);
		Assert.Single(window.Split('\n'), line => line.Contains("\"Create\""));

		// A listed name gives the "name exists" dialog; its OK leaves the window usable.
		GameRun.Do("click TextBox", "type Ann", "key Return", "click Create", "wait 1");
		Assert.Contains(ExistsDialog, GameRun.Screen);
		GameRun.Do("click OK", "wait 1");
		Assert.DoesNotContain(ExistsDialog, GameRun.Screen);
		Assert.False(MenuManager.Instance.MessageDisplayed);
		GameRun.Do("click TextBox", "key Backspace", "key Backspace", "key Backspace", "type Bob", "key Return", "click Create", "wait 1");
		string profiles = GameRun.Screen;
		Assert.Contains("style=NamePlayer \"Bob\"", profiles);
		Assert.Equal(new[] { "Ann", "Bob" }, GameManager.Instance.Player);

		// Cancel closes the window and leaves the profile list as it was.
		GameRun.Do("click New", "wait 1", "click Cancel", "wait 1");
		profiles = GameRun.Screen;
		Assert.DoesNotContain("\"New profile\"", profiles);
		Assert.Contains("style=MainMenuButton \"New\"", profiles);
		Assert.Equal(2, GameManager.Instance.Player.Count);
	}

	[Fact]
	public void ChosenProfileIsWelcomedAndStandsAfterARestart()
	{
		GameRun.StartWithProfile("Ann");
		AddProfile("Bob");
		Assert.Equal("Bob", GameManager.Instance.LastPlayer);

		GameRun.Do("click Ann", "wait 1", "click OK", "wait 1");
		Assert.Contains("\"Welcome Ann\u00A0!\"", GameRun.Screen);

		Restart();
		Assert.Contains("\"Welcome Ann\u00A0!\"", GameRun.Screen);
	}

	[Fact]
	public void DeletingAProfileDeletesItsFarmAndKeepsTheParallelListsTogether()
	{
		GameRun.NewFarm();
		QuitFarm();
		Assert.False(SaveManager.Instance.IsSlotEmpty("Ann"));
		AddProfile("Bob");
		AddProfile("Cid");
		GameManager game = GameManager.Instance;
		game.PlayerAccountType[1] = 1;
		game.PlayerPassword[1] = "pb";
		game.PlayerAccountType[2] = 2;
		game.PlayerPassword[2] = "pc";

		// The cross keeps the profile.
		GameRun.Do("click Ann", "wait 1", "click Delete", "wait 1");
		Assert.Contains("\"Delete this profile and its farm?\"", GameRun.Screen);
		GameRun.Do("click CrossIcon", "wait 1");
		Assert.Equal(3, game.Player.Count);

		GameRun.Do("click Delete", "wait 1", "click OK", "wait 1");
		Assert.True(SaveManager.Instance.IsSlotEmpty("Ann"));
		Assert.Equal("Bob", game.LastPlayer);
		Assert.Equal(new[] { "Bob", "Cid" }, game.Player);
		Assert.Equal(new[] { 1, 2 }, game.PlayerAccountType);
		Assert.Equal(new[] { "pb", "pc" }, game.PlayerPassword);
		string profiles = GameRun.Screen;
		Assert.DoesNotContain("\"Ann\"", profiles);
		GameRun.Do("click OK", "wait 1");
		Assert.Contains("\"Welcome Bob\u00A0!\"", GameRun.Screen);

		// Deleting every profile leaves no last player: the main menu forces a new one.
		GameRun.Do("click Profiles", "wait 1", "click Delete", "wait 1", "click OK", "wait 1", "click Delete", "wait 1", "click OK", "wait 1");
		Assert.Empty(game.Player);
		Assert.Equal(string.Empty, game.LastPlayer);
		GameRun.Do("click OK", "wait 1");
		string menu = GameRun.Screen;
		Assert.Contains("\"New profile\"", menu);
		Assert.DoesNotContain("\"Cancel\"", menu);
	}

	[Fact]
	public void OptionsSwitchLanguagesAtOnceAndOkSavesThemForTheNextLaunch()
	{
		string[] languageLabel = { "Language", "Langue", "Sprache", "Lingua", "Idioma" };
		GameRun.StartWithProfile("Ann");
		GameRun.Do("click Options", "wait 1");

		// The right arrow goes through the five languages and back, each switching the texts at once.
		int language = (int)LocalizationManager.Instance.CurrentLanguage;
		for (int i = 1; i <= 5; i++)
		{
			GameRun.Do("click 935 456");
			Assert.Contains("style=label \"" + languageLabel[(language + i) % 5] + "\"", GameRun.Screen);
		}
		// The left arrow goes back to German.
		while (LocalizationManager.Instance.CurrentLanguage != LocalizationManager.Language.German)
			GameRun.Do("click 696 456");
		Assert.Contains("style=Titles \"Optionen\"", GameRun.Screen);

		// Music plays at the slider's volume at once; effects and quality too.
		GameRun.Do("click 650 242", "click 900 334");
		float music = GameObject.Find("MusicIntro").GetComponent<AudioSource>().volume;
		float fx = GameManager.Instance.FxVolume;
		Assert.InRange(music, 0.05f, 0.95f);
		Assert.InRange(fx, 0.05f, 0.95f);
		Assert.NotEqual(music, fx);
		bool quality = !GameManager.Instance.HighQuality;
		GameRun.Do("click 816 545");

		GameRun.Do("click OK", "wait 1");
		Assert.Contains("\"Willkommen Ann\u00A0!\"", GameRun.Screen);

		Restart();
		Assert.Contains("style=MainMenuButton \"Optionen\"", GameRun.Screen);
		Assert.Equal(LocalizationManager.Language.German, LocalizationManager.Instance.CurrentLanguage);
		Assert.Equal(music, GameManager.Instance.MusicVolume);
		Assert.Equal(music, GameObject.Find("MusicIntro").GetComponent<AudioSource>().volume);
		Assert.Equal(fx, GameManager.Instance.FxVolume);
		Assert.Equal(quality, GameManager.Instance.HighQuality);
	}

	[Fact]
	public void CreditsScrollToTheEndOrCloseOnTheCross()
	{
		GameRun.StartWithProfile("Ann");
		GameRun.Do("click Credits", "wait 1");
		Assert.Contains("Texture 282 194 682 412 [Credits]", GameRun.Screen);
		Assert.DoesNotContain("\"New game\"", GameRun.Screen);

		// Held down, the scroll runs three times faster: the image leaves the card, then the credits end.
		GameRun.Do("down 10 10", "wait 20");
		Assert.Contains("Texture 282 194 682 213 [Credits]", GameRun.Screen);
		GameRun.Do("wait 4", "up");
		Assert.DoesNotContain("[Credits]", GameRun.Screen);
		Assert.Contains("\"New game\"", GameRun.Screen);

		GameRun.Do("click Credits", "wait 1", "click CrossIcon", "wait 1");
		Assert.DoesNotContain("[Credits]", GameRun.Screen);
		Assert.Contains("\"New game\"", GameRun.Screen);
	}

	[Fact]
	public void FacebookBannerOpensThePublisherPage()
	{
		GameRun.StartWithProfile("Ann");
		Assert.Contains("OpenURL https://www.facebook.com/", GameRun.Do("click Join us on Facebook"));
	}

	[Fact]
	public void PauseQuitSavesTheFarmThatContinueBringsBackWithItsBottomBar()
	{
		GameRun.NewFarm();
		GameRun.Player.currentMoney = 1234;
		GameRun.Player.XP = 40;
		int animals = AnimalManager.Instance.animals.Count;
		foreach (string file in Directory.GetFiles(GameRun.SaveDir, "Farm_*"))
			File.Delete(file);

		GameRun.Do("click QuitTexture", "wait 1", "click Quit", "wait 1");
		Assert.Contains("\"Back to the main menu? Your farm will be saved.\"", GameRun.Screen);
		// No leaves the farm paused under the pause menu.
		float hour = GameRun.Player.currentHour;
		GameRun.Do("click 520 588", "wait 10");
		Assert.True(GameManager.Instance.IsPaused);
		Assert.Equal(hour, GameRun.Player.currentHour);
		Assert.Contains("style=MainMenuButton \"Continue\"", GameRun.Screen);
		GameRun.Do("click Quit", "wait 1", "click OK", "wait 15");
		Assert.Single(Directory.GetFiles(GameRun.SaveDir, "Farm_*"));
		Assert.Contains("style=MainMenuButton \"New game\"", GameRun.Screen);

		GameRun.Do("click Continue", "wait 30");
		Assert.Contains("\"1234\"", GameRun.Screen);
		Assert.Equal("Ann", GameRun.Player.PlayerName);
		Assert.Equal(1234, GameRun.Player.currentMoney);
		Assert.Equal(40, GameRun.Player.XP);
		Assert.Equal(animals, AnimalManager.Instance.animals.Count);
		// Quit clears IsPauseMenuOpened: no bottom-bar button of the next farm is disabled.
		Assert.DoesNotContain("disabled", GameRun.Screen);
		GameRun.Do("click QuitTexture", "wait 1");
		Assert.Contains("style=MainMenuButton \"Continue\"", GameRun.Screen);
	}

	[Fact]
	public void NewGameOverASaveAsksFirstNoKeepsItYesDeletesIt()
	{
		GameRun.NewFarm();
		GameRun.Player.currentMoney = 1234;
		QuitFarm();

		GameRun.Do("click New game", "wait 1");
		Assert.Contains("\"A new game will erase your saved farm. Start anyway?\"", GameRun.Screen);
		GameRun.Do("click CrossIcon", "wait 1");
		Assert.Contains("style=MainMenuButton \"Continue\"", GameRun.Screen);
		Assert.False(SaveManager.Instance.IsSlotEmpty("Ann"));

		GameRun.Do("click New game", "wait 1", "click OK", "wait 1");
		Assert.True(SaveManager.Instance.IsSlotEmpty("Ann"));
		GameRun.Do("wait 10", "click 640 400", "wait 20");
		Assert.Equal(500, GameRun.Player.currentMoney);
		Assert.Contains("[TopBarIconBack0]", GameRun.Screen);
	}

	[Fact]
	public void DamagedSavesGiveAFreshProfileAndNoContinue()
	{
		GameRun.NewFarm();
		QuitFarm();
		string farm = Assert.Single(Directory.GetFiles(GameRun.SaveDir, "Farm_*"));

		// A damaged farm counts as none: Continue is off and New game does not ask.
		byte[] data = File.ReadAllBytes(farm);
		data[data.Length / 2] ^= 0xFF;
		File.WriteAllBytes(farm, data);
		Restart();
		Assert.Contains("style=MainMenuButtonInactive \"Continue\"", GameRun.Screen);
		GameRun.Do("click New game", "wait 1");
		Assert.DoesNotContain("erase your saved farm", GameRun.Screen);

		// A damaged options file counts as a first launch.
		File.WriteAllBytes(Path.Combine(GameRun.SaveDir, "Options.sav"), new byte[] { 1, 2, 3 });
		Restart();
		string menu = GameRun.Screen;
		Assert.Contains("\"New profile\"", menu);
		Assert.DoesNotContain("\"Cancel\"", menu);
		Assert.Empty(GameManager.Instance.Player);
		Assert.Equal(1f, GameManager.Instance.MusicVolume);
	}
}
