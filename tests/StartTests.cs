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
		Assert.Contains("style=MainMenuButtonInactive \"Continue\"", menu);
		Assert.Contains("Button 403 408 473 120 style=MainMenuButton \"New game\"", menu);
		Assert.Contains("style=MainMenuButton \"Options\"", menu);
		Assert.Contains("style=MainMenuButton \"Credits\"", menu);

		GameRun.NewGame();
		string farm = GameRun.Screen;
		Assert.Contains("[TopBarIconBack0]", farm);
		Assert.Contains("[FeedTexture]", farm);
		Assert.Contains("\"Welcome to your dinosaur farm! I will show you how to run it.\"", farm);
		Assert.Equal("Ann", GameRun.Player.PlayerName);
	}
}
