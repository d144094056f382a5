using System;
using UnityEngine;

public static partial class Scenes
{
	const int BuildingCount = 18; // Inventory.Buildings has one slot per Datas.Buildings value

	/// <summary>The farm: the player and its bars, the camera, the ground, the building spots.</summary>
	static void BuildFarm()
	{
		GameObject playerObject = new GameObject("Player");
		Player player = playerObject.AddComponent<Player>();
		player.Inventory = playerObject.AddComponent<Inventory>();
		player.BottomBar = playerObject.AddComponent<BottomBar>();
		player.TopBar = playerObject.AddComponent<TopBar>();
		player.AnimalSwitcher = playerObject.AddComponent<AnimalSwitcher>();
		player.ProdIcon = playerObject.AddComponent<ProductionIcon>();
		player.IngameAssets = playerObject.AddComponent<IngameAssets>();
		FillIngameAssets(player.IngameAssets);

		// The Music component's own source is the music one, as OptionsMenu sets "Music"'s volume.
		GameObject musicObject = new GameObject("Music");
		Music music = musicObject.AddComponent<Music>();
		music.MusicBackSource = musicObject.AddComponent<AudioSource>();
		music.AmbianceDaySource = musicObject.AddComponent<AudioSource>();
		music.AmbianceNightSource = musicObject.AddComponent<AudioSource>();
		music.OneShot = musicObject.AddComponent<AudioSource>();
		music.TutorialSource = musicObject.AddComponent<AudioSource>();
		music.OtherEventSource = musicObject.AddComponent<AudioSource>();
		music.ExternalSource = musicObject.AddComponent<AudioSource>();
		music.AmbiancesDay = Art.Clips("AmbianceDay", 3, 20f);     // [0] the loop, then one-shots
		music.AmbiancesNight = Art.Clips("AmbianceNight", 3, 20f);
		music.Sunrise = Art.Clip("Sunrise", 5f);
		music.TutorialSound = Art.Clips("Tutorial", 8);           // man 0-2, lady 3-5, typing 6-7
		music.FXSoundTwoDimension = new AudioClip[Enum.GetNames(typeof(Music.FxSoundTwoDimensions)).Length];
		foreach (Music.FxSoundTwoDimensions sound in Enum.GetValues(typeof(Music.FxSoundTwoDimensions)))
			music.FXSoundTwoDimension[(int)sound] = Art.Clip(sound.ToString());
		music.VirguleMusic = Art.Clips("Virgule", 2, 30f);
		player.MusicManager = music;

		GameObject objectives = new GameObject("Objectives");
		objectives.AddComponent<Objectives>();
		objectives.AddComponent<ObjectivesBar>();
		new GameObject("DemoScreen").AddComponent<DemoScreen>();
		new GameObject("AdvertisingMenu").AddComponent<AdvertisingMenu>();
		new GameObject("AnimalJauges").AddComponent<AnimalJauges>().IngameAssets = player.IngameAssets;

		// The main camera orbits the farm; its animation is the start move over the farm.
		GameObject cameraObject = new GameObject("Main Camera") { tag = "MainCamera" };
		cameraObject.AddComponent<Camera>();
		cameraObject.AddComponent<CameraController>();
		Animation start = Art.Animation(cameraObject, 8f, "CameraStart");
		start.clip = start["CameraStart"].clip;
		// The tutorial characters stand in front of their own camera (the plan is active in the
		// scene, where Player finds the Farmer; the tutorial hides and shows it).
		GameObject tutoCamera = Art.Child(cameraObject, "TutoCamera");
		player.TutoCamera = tutoCamera.AddComponent<Camera>();
		player.TutoPlan = new GameObject("TutoPlan");
		Art.Animation(player.TutoPlan, 3f, "Fermier_idle", "Fermier_happy", "Fermier_neutral", "Fermier_sad",
			"Fermiere_idle", "Fermiere_happy", "Fermiere_neutral", "Fermiere_sad");
		player.TutoPlan.AddComponent<Farmer>();

		// The scenery, tinted by the hour: the ground (layer 11, what drags and zooms hit), the
		// buildings' parent and the clusters that buildings 1, 3, 4, 5, 6, 7, 9 and 14 replace.
		GameObject farm = new GameObject("Farm");
		farm.AddComponent<NightChanger>();
		GameObject ground = Art.Child(farm, "Ground");
		ground.layer = 11;
		ground.transform.position = new Vector3(-1, -0.5f, 3.5f);
		ground.AddComponent<BoxCollider>().size = new Vector3(60, 1, 60);
		Art.Renderer<MeshRenderer>(ground);
		Art.Child(farm, "BUILDINGS");
		foreach (int building in new[] { 1, 3, 4, 5, 6, 7, 9, 14 })
			Art.Renderer<MeshRenderer>(Art.Child(farm, "Cluster_" + ((Datas.Buildings)building).ToString()));
	}

	static void FillIngameAssets(IngameAssets assets)
	{
		assets.animalPrefabs = new Animal[Enum.GetNames(typeof(Animal.Type)).Length];
		foreach (Animal.Type type in Enum.GetValues(typeof(Animal.Type)))
			assets.animalPrefabs[(int)type] = AnimalPrefab(type);
		assets.buildingPrefabs = new GameObject[BuildingCount];
		for (int i = 0; i < BuildingCount; i++)
		{
			assets.buildingPrefabs[i] = EngineHost.CreatePrefab("Building_" + ((Datas.Buildings)i).ToString());
			assets.buildingPrefabs[i].AddComponent<Apparition>();
			Art.Renderer<MeshRenderer>(Art.Child(assets.buildingPrefabs[i], "Model"));
		}
		// The ghetto blaster plays its music once it stands.
		GameObject blaster = assets.buildingPrefabs[(int)Datas.Buildings.GhettoBlaster];
		MusicBlaster musicBlaster = blaster.AddComponent<MusicBlaster>();
		musicBlaster.musicBlasterSource = blaster.AddComponent<AudioSource>();
		musicBlaster.musicBlasterSource.clip = Art.Clip("MusicBlaster", 60f);
		musicBlaster.musicBlasterSource.loop = true;
		musicBlaster.musicBlasterSource.playOnAwake = true;
		// Animal effects by number: dirt, wash, clean, upgrade, water, arrival; then the farm's bonus.
		string[] fx = { "FX_Dirt", "FX_Wash", "FX_Clean", "FX_Upgrade", "FX_Water", "FX_Arrival", "FX_Bonus" };
		assets.FXRender = Array.ConvertAll(fx, EngineHost.CreatePrefab);

		assets.TopBarSkin = Art.Skin("TopBarSkin", Art.Grobold);
		assets.BottomBarSkin = Art.Skin("BottomBarSkin", Art.Grobold, "NumberPositive", "NumberNull", "Background", "EmptyIcon");
		assets.ObjectiveSkin = Art.Skin("ObjectiveSkin", Art.Kronika, "AnimalSkin", "ConstructionSkin", "ProductionSkin");
		assets.EventSkin = Art.Skin("EventSkin", Art.Time, Art.Timesbd, "title", Art.Time, "description");

		assets.BottomBarBackground = new Texture[] { Art.Tex("BottomBarBackground") };
		// Foods then bonus foods; medicines then the bonus medicine (the vaccine).
		int medicines = Enum.GetNames(typeof(Datas.Consumables)).Length - Datas.numberFoods;
		Art.Fill(assets,
			("TopBarJaugeEmpty", 1), ("TopBarJaugeFull", 1), ("TopBarIconBack", 1),
			("EmptyIcon", 1), ("InactiveIcon", 1), ("PushedIcon", 1), ("HoverIcon", 1), ("IngameMenuBack", 1),
			("Newspaper_pictures", 16), // events' photo numbers run 1..16
			("FoodTextures", Datas.numberFoods + Datas.numberFoodsBonus),
			("MedicineTextures", medicines + Datas.ConsumablesBonusNames.Count - Datas.numberFoodsBonus),
			("ProductionTextures", Datas.ProductionNames.Count),
			("DiseaseTextures", Enum.GetNames(typeof(Animal.Sickness)).Length - 1),
			("BuildingTextures", BuildingCount),
			("AnimalColorsTextures", Datas.numberAnimalBonus * Colors), ("AnimalMoodTextures", 2));
	}
}
