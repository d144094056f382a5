using System;
using UnityEngine;

public static partial class Scenes
{
	const int Colors = 5; // FairMenu picks colours 0..4; AnimalColorsTextures is indexed fair type * 5 + colour

	/// <summary>
	/// One species' inspector values: its class, its food (its number is also the medicine that
	/// cures it), the hours between upgrades (0 never), and where it walks.
	/// </summary>
	struct Species
	{
		public Type Class;
		public Datas.Consumables Food;
		public int Period;
		public Vector3 Spot;

		public Species(Type cls, Datas.Consumables food, int period, float x, float z)
		{
			Class = cls; Food = food; Period = period; Spot = new Vector3(x, 0, z);
		}
	}

	// Producers (Compso, Parasauro, Velo, Stego, Diplo) give an item each period; the others grow a
	// size each period up to 3; TrexGirl breeds; the dog does nothing.
	static readonly Species[] SpeciesTable =
	{
		new Species(typeof(Compso),      Datas.Consumables.Meat,   12, -3,    0),
		new Species(typeof(Pterano),     Datas.Consumables.Fish,   24,  3,   -3),
		new Species(typeof(Parasauro),   Datas.Consumables.Plants, 12,  1.5f, 3),
		new Species(typeof(Velo),        Datas.Consumables.Meat,   12,  7,   -1),
		new Species(typeof(Stego),       Datas.Consumables.Plants, 12, -8.5f,-5),
		new Species(typeof(Plesio),      Datas.Consumables.Fish,   24, -12,   3),
		new Species(typeof(Triceratops), Datas.Consumables.Plants, 24,  4,    6),
		new Species(typeof(Diplo),       Datas.Consumables.Plants, 12, -6,    6),
		new Species(typeof(Spino),       Datas.Consumables.Fish,   24,  8,    4),
		new Species(typeof(Trex),        Datas.Consumables.Meat,   24,  0,    9),
		new Species(typeof(TrexGirl),    Datas.Consumables.Meat,   48,  2,   10),
		new Species(typeof(Dog),         Datas.Consumables.Meat,    0,  0,   -2),
	};

	/// <summary>
	/// The prefab AnimalManager instantiates for a type: the subclass with the species' values, a
	/// sphere collider, the clips in Animal.Animation order (the walk one named "Walk"), the body
	/// whose dirt blend changes, and the eyes (the dog's rig has eye_L and eye_R, the others "eyes").
	/// </summary>
	static Animal AnimalPrefab(Animal.Type type)
	{
		Species species = SpeciesTable[(int)type];
		GameObject go = EngineHost.CreatePrefab(type.ToString());
		Animal animal = (Animal)go.AddComponent(species.Class);
		animal.type = type;
		animal.foodType = species.Food;
		animal.UpgradePeriod = new[] { species.Period, species.Period }; // Dry, Wet: the seasons Player sets
		animal.UpgradeFoodCondition = 30;
		animal.UpgradePriceFactor = new[] { 1f, 1.5f, 2f }; // sell price by size 1..3
		animal.SickCounter = 180f;                         // real seconds, as Player gives a new illness
		animal.AnimalSpot = species.Spot;
		int colors = (int)type < Datas.numberAnimalBonus ? Colors : 1; // the reward animals come in colour 0
		animal.Icon = Art.Texs(type + "Icon", colors);
		animal.Eyes = Art.Texs(type + "EyesClosed", colors + 1); // closed by colour, then open
		animal.Eyes[colors].name = type + "EyesOpen";
		animal.SoundFX = new[] { Art.Clip(type + "Eat"), Art.Clip(type + "Happy"), Art.Clip(type + "Production") };

		SphereCollider collider = go.AddComponent<SphereCollider>();
		collider.center = new Vector3(0, 0.15f, 0);
		collider.radius = 0.15f;
		Art.Animation(go, 2f, Enum.GetNames(typeof(Animal.Animation)));

		animal.ChildWithTextureToChange = Art.Child(go, "body");
		Art.Renderer<SkinnedMeshRenderer>(animal.ChildWithTextureToChange);
		if (type == Animal.Type.Dog)
		{
			Art.Renderer<MeshRenderer>(Art.Child(go, "eye_L"));
			Art.Renderer<MeshRenderer>(Art.Child(go, "eye_R"));
		}
		else
			Art.Renderer<SkinnedMeshRenderer>(Art.Child(go, "eyes"));
		if (type == Animal.Type.Plesio)
		{
			GameObject ripple = Art.Child(go, "FX_WaterRipple");
			((Plesio)animal).FX_WaterRipple = ripple.AddComponent<ParticleSystem>();
			ripple.SetActive(false);
		}
		return animal;
	}
}
