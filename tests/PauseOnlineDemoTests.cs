using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The pause menu, the online accounts (Nuggeta), the demo paywall and the demo's ads.
/// </summary>
public class PauseOnlineDemoTests
{
	[Fact]
	public void PauseMenuContinuesSavesAndShowsOptionsAndHelpInTheCurrentLanguage()
	{
		GameRun.NewFarm("Pia");
		GameRun.Do("click QuitTexture", "wait 1");
		Assert.True(GameManager.Instance.IsPaused);
		Assert.Contains("style=EmptyIcon disabled", GameRun.Screen);
		GameRun.Do("click Continue", "wait 1");
		Assert.False(GameManager.Instance.IsPaused);
		Assert.DoesNotContain("\"Continue\"", GameRun.Screen);
		Assert.DoesNotContain("disabled", GameRun.Screen);

		foreach (string file in Directory.GetFiles(GameRun.SaveDir, "Farm_*"))
			File.Delete(file);
		GameRun.Do("click QuitTexture", "wait 1", "click Save", "wait 1");
		Assert.Single(Directory.GetFiles(GameRun.SaveDir, "Farm_*"));
		Assert.Contains("\"Your farm has been saved.\"", GameRun.Screen);
		Assert.True(GameManager.Instance.IsPaused);
		GameRun.Do("click OK", "wait 1");
		Assert.False(GameManager.Instance.IsPaused);

		// Options switches to French and goes back to the pause menu, whose Help is the French image.
		GameRun.Do("click QuitTexture", "wait 1", "click Options", "wait 1", "click OptionsLanguagesFlags0", "click OK", "wait 1");
		Assert.Contains("style=MainMenuButton \"Aide\"", GameRun.Screen);
		GameRun.Do("click Aide", "wait 1");
		Assert.Contains("[HelpScreen1]", GameRun.Screen);
		// A click where no button is leaves the help for the menu.
		GameRun.Do("click 640 620", "wait 1");
		Assert.DoesNotContain("[HelpScreen1]", GameRun.Screen);
		Assert.Contains("\"Continuer\"", GameRun.Screen);
	}

	private static NuggetaManager Nuggeta
	{
		get { return UnityEngine.Object.FindObjectOfType(typeof(NuggetaManager)) as NuggetaManager; }
	}

	/// <summary>Runs the commands; returns what the game wrote on standard error meanwhile.</summary>
	private static string Log(params string[] commands)
	{
		TextWriter error = Console.Error;
		StringWriter log = new StringWriter();
		Console.SetError(log);
		try
		{
			GameRun.Do(commands);
		}
		finally
		{
			Console.SetError(error);
		}
		return log.ToString();
	}

	/// <summary>The online accounts of the stand-in last for the process: each test signs up its own.</summary>
	private static string NewAccountName()
	{
		return "u" + Guid.NewGuid().ToString("N").Substring(0, 10);
	}

	[Fact]
	public void NewPlayerWindowOffersTheOnlineButtonsAndFacebookLoginLoadsTheOnlineGame()
	{
		GameRun.Start();
		GameRun.Do("wait 15");
		Assert.True(Nuggeta.IsReady);
		Assert.Contains("style=HayLongButtonDry \"Nuggeta\"", GameRun.Screen);
		Assert.Contains("style=HayLongButtonDry \"Facebook login\"", GameRun.Screen);

		GameRun.Do("click Facebook login", "wait 1");
		Assert.True(Nuggeta.IsConnected);
		Assert.Equal("facebook-user", Nuggeta.ProfileName);
		Assert.NotEqual(string.Empty, Nuggeta.ConnectedPlayer.getSavedGameId());
		Assert.NotNull(Nuggeta.Game);
	}

	[Fact]
	public void NuggetaButtonOpensTheAccountWindowToSignUpLogInAndOutAndLeadsBack()
	{
		GameRun.Start();
		GameRun.Do("wait 15", "click Nuggeta", "wait 1");
		Assert.Contains("\"Password\"", GameRun.Screen);
		GameRun.Do("click Cancel", "wait 1");
		Assert.Contains("\"New profile\"", GameRun.Screen);
		Assert.Contains("\"Nuggeta\"", GameRun.Screen);

		// The name field is at (787, 348), the password field at (787, 439).
		string name = NewAccountName();
		GameRun.Do("click Nuggeta", "wait 1", "click Sign up", "wait 1", "click 787 348", "type " + name, "click 787 439", "type pw1", "wait 1");
		// The password is drawn masked, and the sign-up form's submit says what it does.
		Assert.Contains("\"***\"", GameRun.Screen);
		Assert.DoesNotContain("\"pw1\"", GameRun.Screen);
		GameRun.Do("click Sign up", "wait 1");
		Assert.True(Nuggeta.IsConnected);
		Assert.Contains("\"Connected as\"", GameRun.Screen);
		Assert.Contains("\"" + name + "\"", GameRun.Screen);

		GameRun.Do("click OK", "wait 1", "click Nuggeta", "wait 1", "click Log out", "wait 1");
		Assert.False(Nuggeta.IsConnected);
		GameRun.Do("click 787 348", "type " + name, "click 787 439", "type pw2", "key Return", "wait 1");
		Assert.Contains("\"Wrong name or password.\"", GameRun.Screen);
		Assert.False(Nuggeta.IsConnected);
		GameRun.Do("click OK", "wait 1", "click 787 439", "key Backspace", "type 1", "click Log in", "wait 1");
		Assert.True(Nuggeta.IsConnected);
		Assert.Equal(name, Nuggeta.ProfileName);

		GameRun.Do("click OK", "wait 1");
		Assert.Contains("\"New profile\"", GameRun.Screen);
	}

	[Fact]
	public void SavePlayerAndSaveGameKeepTheOnlineGameForTheNextLogin()
	{
		GameRun.Start();
		GameRun.Do("wait 15");
		string name = NewAccountName();
		Nuggeta.SignUp(name, "pw");
		GameRun.Do("wait 1");
		string gameId = Nuggeta.ConnectedPlayer.getSavedGameId();
		Assert.NotEqual(string.Empty, gameId);

		Nuggeta.SavePlayer();
		Nuggeta.SaveGame();
		Assert.Contains("Save game SUCCESS", Log("wait 1"));
		Nuggeta.LogOut();
		GameRun.Do("wait 1");
		Nuggeta.LogIn(name, "pw");
		GameRun.Do("wait 1");
		// Without the profile saved online, this login would have created a new game.
		Assert.Equal(gameId, Nuggeta.ConnectedPlayer.getSavedGameId());
		Assert.NotNull(Nuggeta.Game);
	}

	/// <summary>
	/// Unibiller's events are static: the paywalls of the farms of earlier tests are still subscribed
	/// to them, where a new launch has none.
	/// </summary>
	private static void ForgetBillingHandlers()
	{
		foreach (FieldInfo field in typeof(Unibiller).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
			if (typeof(Delegate).IsAssignableFrom(field.FieldType))
				field.SetValue(null, null);
	}

	[Fact]
	public void PaywallOpensPausedAndTheStoreRefusesAnUnpaidUnlockAndAPaidOneLiftsTheLevelCapForGood()
	{
		Unibiller.ForgetPurchasesForTest();
		ForgetBillingHandlers();
		GameRun.NewFarm("Bill");
		GameRun.Player.currentXPLevel = GameManager.Instance.levelMaxDemo + 1;
		GameRun.Player.currentMoney = 100000;
		GameRun.Do("click FairTexture", "wait 1");
		Assert.Contains("style=HayLongButtonInactiveDry \"Buy\"", GameRun.Screen);
		GameRun.Do("click CrossIcon", "wait 1", "click UnlockGame0", "wait 1");
		Assert.True(GameManager.Instance.IsPaused);
		Assert.Contains("[DemoTexture]", GameRun.Screen);
		GameRun.Do("click CrossIcon", "wait 1");
		Assert.False(GameManager.Instance.IsPaused);
		Assert.DoesNotContain("[DemoTexture]", GameRun.Screen);

		// No network here: the "no internet" dialog. With one, the store (unpaid) refuses both.
		string answer = GameManager.Instance.CheckForInternetConnection() ? "\"The purchase could not be made.\"" : "\"No internet connection. Please try again later.\"";
		GameRun.Do("click UnlockGame0", "wait 1", "click Unlock the full game", "wait 1");
		Assert.Contains(answer, GameRun.Screen);
		GameRun.Do("click OK", "wait 1", "click UnlockGame0", "wait 1", "click Already bought?", "wait 1");
		Assert.Contains(answer, GameRun.Screen);
		GameRun.Do("click OK", "wait 1", "click UnlockGame0", "wait 1");

		// What Unlock and "Already bought?" call once past the internet check (which fails here).
		PurchasableItem item = Unibiller.AllPurchasableItems[0];
		Unibiller.initiatePurchase(item);
		GameRun.Do("wait 1");
		Assert.Contains("\"The purchase could not be made.\"", GameRun.Screen);
		GameRun.Do("click OK", "wait 1", "click UnlockGame0", "wait 1");
		Unibiller.restoreTransactions();
		GameRun.Do("wait 1");
		Assert.Contains("\"The purchase could not be made.\"", GameRun.Screen);
		Assert.True(GameManager.Instance.IsDemo);

		GameRun.Do("click OK", "wait 1", "click UnlockGame0", "wait 1");
		Unibiller.RecordPurchaseForTest(item);
		try
		{
			Unibiller.initiatePurchase(item);
		}
		finally
		{
			Unibiller.ForgetPurchasesForTest();
		}
		GameRun.Do("wait 1");
		Assert.False(GameManager.Instance.IsDemo);
		Assert.False(GameManager.Instance.IsPaused);
		Assert.DoesNotContain("[UnlockGame0]", GameRun.Screen);
		GameManager.Instance.IsDemo = true;
		SaveManager.Instance.Load();
		Assert.False(GameManager.Instance.IsDemo);

		GameRun.Do("click FairTexture", "wait 1");
		Assert.Contains("style=HayLongButtonDry \"Buy\"", GameRun.Screen);
		Assert.DoesNotContain("style=HayLongButtonInactiveDry \"Buy\"", GameRun.Screen);
		// The shop's buildings come after its food and remedies: five clicks on its right arrow.
		GameRun.Do("click CrossIcon", "wait 1", "click ShopTexture", "wait 1", "click 965 424", "click 965 424", "click 965 424", "click 965 424", "click 965 424", "wait 1");
		Assert.Contains("\"Trough\"", GameRun.Screen);
		Assert.Contains("style=HayLongButtonDry \"Buy\"", GameRun.Screen);
		Assert.DoesNotContain("style=HayLongButtonInactiveDry \"Buy\"", GameRun.Screen);
	}

	[Fact]
	public void DemoShowsMoreAppsAndTheLoadingBannerAndOnlineTheInterstitial()
	{
		GameRun.StartWithProfile("Ada");
		bool online = GameManager.Instance.CheckForInternetConnection();
		Assert.Contains("[MoreApps]", GameRun.Screen);

		string loading = Log("click New game", "wait 10", "click 640 400", "wait 20");
		Assert.Contains("banner shown", loading);
		Assert.True(loading.LastIndexOf("banner closed") > loading.LastIndexOf("banner shown"));

		// Each opening of the fair, the shop or the stock counts; past 10 an interstitial shows, when ads could be loaded.
		GameRun.Do("click SkipTuto", "wait 1");
		string menus = string.Empty;
		for (int i = 0; i < 11; i++)
			menus += Log("click FairTexture", "wait 1", "click CrossIcon", "wait 1");
		Assert.Equal(online, menus.Contains("interstitial shown"));
		Assert.Equal(online ? 0 : 11, GameManager.Instance.DisplayAd);

		// The full version (unlocked and saved) has no banner and no "more apps".
		GameManager.Instance.IsDemo = false;
		SaveManager.Instance.Save();
		loading = Log("click QuitTexture", "wait 1", "click Quit", "wait 1", "click OK", "wait 15");
		Assert.DoesNotContain("banner", loading);
		Assert.Contains("\"New game\"", GameRun.Screen);
		Assert.DoesNotContain("[MoreApps]", GameRun.Screen);
	}
}
