/*
 * Drives the game with GameRun command strings and checks both the rendered screen text and live
 * game objects. The first test goes from a first launch through the new-profile window and main
 * menu into a new farm's tutorial. The second starts with a profile and steps through the intro
 * comic one panel at a time.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstLaunchGoesFromTheNewPlayerWindowToTheFarmAndItsTutorial()
	{
		GameRun.Start();
		GameRun.Do("wait 15");
		Assert.Contains("\"New profile\"", GameRun.Screen);

		GameRun.Do("click TextBox", "type Ann", "key Return", "click Create", "wait 1");
		string menu = GameRun.Screen;
		Assert.Contains("\"Welcome Ann\u00A0!\"", menu);
		// With no farm saved yet, Continue is drawn with the inactive style.
		Assert.Contains("style=MainMenuButtonInactive \"Continue\"", menu);
		Assert.Contains("Button 403 408 473 120 style=MainMenuButton \"New game\"", menu);
		Assert.Contains("style=MainMenuButton \"Options\"", menu);
		Assert.Contains("style=MainMenuButton \"Credits\"", menu);

		// NewGame carries the run from the main menu to the farm, so the next screen is the
		// farm's.
		GameRun.NewGame();
		string farm = GameRun.Screen;
		Assert.Contains("[TopBarIconBack0]", farm);
		Assert.Contains("[FeedTexture]", farm);
		Assert.Contains("\"Welcome to your dinosaur farm! I will show you how to run it.\"", farm);
		Assert.Equal("Ann", GameRun.Player.PlayerName);
	}

	[Fact]
	public void TheIntroComicShowsEachPanelWithItsVoiceThenLoadsTheFarmWithNoTap()
	{
		GameRun.StartWithProfile("Ann");
		GameRun.Do("click New game", "wait 1");
		BDCam comic = (BDCam)Object.FindObjectOfType(typeof(BDCam));
		Assert.Equal("Long ago, dinosaurs still roamed the land...", comic.textMeshes[0].text);
		for (int i = 0; i < 8; i++)
		{
			Assert.NotEmpty(comic.textMeshes[i].text);
			// Each panel's text is set while the next panel's is still empty; the i == 7 test
			// short-circuits, so textMeshes[8] is never read.
			Assert.True(i == 7 || string.IsNullOrEmpty(comic.textMeshes[i + 1].text));
			AudioSource voice = GameObject.Find("Temporary GameObject (Sound)").GetComponent<AudioSource>();
			Assert.Equal("VoiceEN" + i, voice.clip.name);
			Assert.True(voice.isPlaying);
			// The voice checks above run at the start of each 7.5-second panel.
			GameRun.Do("wait 7.5");
		}
		// The run reaches the farm after the last panel with only waits, no click.
		GameRun.Do("wait 20");
		Assert.Contains("[TopBarIconBack0]", GameRun.Screen);
		Assert.Contains("\"Welcome to your dinosaur farm! I will show you how to run it.\"", GameRun.Screen);
	}
}
