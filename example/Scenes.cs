using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's scenes, built as the scene files held them: the objects, their components and the
/// inspector values the scripts read. Missing art is blank (see Art).
/// </summary>
public static partial class Scenes
{
	/// <summary>The scene Unity loads at launch (build index 0; the code never names it).</summary>
	public const string First = "Intro";

	static readonly int Languages = Enum.GetNames(typeof(LocalizationManager.Language)).Length;

	public static void Register()
	{
		EngineHost.RegisterScene(First, BuildIntro);
		EngineHost.RegisterScene("Farm_intro", BuildMainMenu);
		EngineHost.RegisterScene("Loading", BuildLoading);
		EngineHost.RegisterScene("IntroBD", BuildIntroBD);
		EngineHost.RegisterScene("Farm", BuildFarm);
	}

	/// <summary>Splash: the logos, the shared assets (kept across loads) and the SDK prefab.</summary>
	static void BuildIntro()
	{
		Intro intro = new GameObject("Intro").AddComponent<Intro>();
		intro.Logos = new Texture[] { Art.Tex("LogoPublisher"), Art.Tex("LogoStudio") };
		intro.WhiteTexture = Art.Tex("White");
		intro.BlackTexture = Art.Tex("Black");
		intro.SdkTallariaPrefab = EngineHost.CreatePrefab("SdkTallariaPrefab");
		intro.SdkTallariaPrefab.AddComponent<TallariaSDKManager>().FacebookLink = "https://www.facebook.com/";

		// MenuAssets sits with CommonAssets, which keeps its object across loads: MenuManager looks
		// MenuAssets up once and uses it in the farm too.
		GameObject assets = new GameObject("CommonAssets");
		CommonAssets common = assets.AddComponent<CommonAssets>();
		common.CommonMenuSkin = CommonMenuSkin();
		common.KronikaFont = Art.Font(Art.Kronika);
		common.KronikaFonts = Art.Fonts(Art.Kronika);
		common.GroboldFont = Art.Font(Art.Grobold);
		common.GroboldFonts = Art.Fonts(Art.Grobold);
		common.GroboldLargeFont = Art.Font(Art.GroboldLarge);
		common.GroboldLargeFonts = Art.Fonts(Art.GroboldLarge);
		common.Time = Art.Font(Art.Time);
		common.Times = Art.Fonts(Art.Time);
		common.Timesbd = Art.Font(Art.Timesbd);
		common.Timesbds = Art.Fonts(Art.Timesbd);
		// Button: normal, hover overlay, pressed.
		Art.Fill(common, ("MessageWindowBackground", 1), ("Button", 3), ("UnlockGame", Languages));

		// Flags and help screens are indexed by language.
		Art.Fill(assets.AddComponent<MenuAssets>(), ("OptionsLanguagesFlags", Languages), ("HelpScreen", Languages));
	}

	/// <summary>
	/// Every style the scripts look up in CommonAssets.CommonMenuSkin, in five families. The season
	/// styles are for the two seasons Player.UpdateSeason sets.
	/// </summary>
	static GUISkin CommonMenuSkin()
	{
		List<string> items = new List<string> { Art.Grobold, "Didacticiel", "DidacticielClic", "NamePlayer", "BuyItButton" };
		foreach (string season in new[] { "Dry", "Wet" })
			items.AddRange(new[] { "HayButton" + season, "HayLongButton" + season, "HayLongButtonInactive" + season });
		items.AddRange(new[] {
			Art.GroboldLarge, "MainMenuButton", "MainMenuButtonInactive", "Titles",
			Art.Kronika, "Facebook", "DescriptionLabel", "objectiveRedNumber", "LeftArrow", "RightArrow",
			"LeftArrowInactive", "RightArrowInactive", "LoupeButton", "StopButton", "PlayButton", "ForwardButton",
			Art.Time, "StatisticLabel", "StatisticLabelItalic", "StatisticLabelTable", "PayWall", "PayWallAlready",
			Art.Timesbd, "PayWallTitle" });
		return Art.Skin("CommonMenuSkin", Art.Kronika, items.ToArray());
	}

	/// <summary>Main menu, loaded additively over the splash at launch and through Loading later.</summary>
	static void BuildMainMenu()
	{
		new GameObject("MainMenu").AddComponent<MainMenu>();

		GameObject musicIntro = new GameObject("MusicIntro");
		AudioSource menuMusic = musicIntro.AddComponent<AudioSource>();
		menuMusic.clip = Art.Clip("MusicIntro", 120f);
		menuMusic.loop = true;

		GameObject menuSounds = new GameObject("SoundMenuManager");
		SoundMenuManager sounds = menuSounds.AddComponent<SoundMenuManager>();
		sounds.OtherEventSource = menuSounds.AddComponent<AudioSource>();
		sounds.FXSoundTwoDimension = new[] { null, null, Art.Clip("Clic", 0.2f) }; // the menus play only sound 2

		new GameObject("NuggetaManager").AddComponent<NuggetaManager>();

		// The backdrop's animals: an idle and a life clip each.
		foreach (string animal in new[] { "Trex", "Compso", "Triceratops" })
		{
			GameObject go = new GameObject("Intro" + animal);
			Art.Animation(go, 3f, animal + "_idle", animal + "_life");
			go.AddComponent<IntroAnimal>();
		}
	}

	/// <summary>The loading overlay: it loads GameManager.NextSceneToLoad additively under itself.</summary>
	static void BuildLoading()
	{
		LoadingScreen loading = new GameObject("LoadingScreen").AddComponent<LoadingScreen>();
		loading.frames = new List<Texture2D>();
		for (int i = 0; i < 8; i++)
			loading.frames.Add(Art.Tex("LoadingFrame" + i));
		loading.LoadingTexture = loading.frames[0];
		loading.LoadingBackground = Art.Tex("LoadingBackground");
		loading.LoadingText = Art.Texs("LoadingText", Languages); // one caption per language
	}

	/// <summary>
	/// The intro comic before a new game: its camera with the music, and the texts and voices that
	/// its animation's events show (BDCam.ShowText, LaunchSound).
	/// </summary>
	static void BuildIntroBD()
	{
		GameObject camera = new GameObject("BDCam") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		BDCam bd = camera.AddComponent<BDCam>();
		bd.MusicIntro = Art.Clip("MusicBD", 60f);
		// One text and one voice line per panel (LANG_SWF_TEXT1..8).
		bd.clipsEN = Art.Clips("VoiceEN", 8, 3f);
		bd.clipsFR = Art.Clips("VoiceFR", 8, 3f);
		bd.textMeshes = new TextMesh[8];
		for (int i = 0; i < 8; i++)
			bd.textMeshes[i] = new GameObject("Text" + (i + 1)).AddComponent<TextMesh>();
		// The comic's clip calls BDCam: each panel's text and voice, spread evenly over the music, then the farm.
		AnimationClip comic = new AnimationClip { name = "BD", length = bd.MusicIntro.length };
		for (int i = 0; i < 8; i++)
		{
			comic.AddEvent(new AnimationEvent { time = i * comic.length / 8, functionName = "ShowText", intParameter = i });
			comic.AddEvent(new AnimationEvent { time = i * comic.length / 8, functionName = "LaunchSound", intParameter = i });
		}
		comic.AddEvent(new AnimationEvent { time = comic.length, functionName = "LaunchGame" });
		Animation animation = camera.AddComponent<Animation>();
		animation.AddClip(comic, comic.name);
		animation.clip = comic;
	}
}
