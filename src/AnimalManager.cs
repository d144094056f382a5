using System.Collections.Generic;
using UnityEngine;

///--------------------------------------------------------------------------------
/// <summary>
/// Holds the animals of the farm and the counts kept about them. Player.Awake empties it for
/// each farm, and Player.Update drives the animals and sends off the ones in animalsToKill.
/// The animal manager is a singleton, that can only be accessed from the AnimalManager.Instance variable.
/// </summary>
public class AnimalManager
{
    private static AnimalManager _instance; //< The singleton for the manager

    /// <summary>
    /// Every animal on the farm, specials too, in the order they came (AnimalSwitcher and the fair
    /// use the indices).
    /// </summary>
    public List<Animal> animals = new List<Animal>();
    public Animal SelectedAnimal;
    /// <summary>
    /// Filled by Animal.LeaveFarm, possibly several times for one animal; emptied every frame.
    /// </summary>
    public List<Animal> animalsToKill = new List<Animal>();

    public int maxAnimals = 40;         //< farm capacity, breeding included
    public int numberAnimalCured;
    public List<int> animalsSold;          //< by Animal.Type, set by Player.Awake
    public List<int> animalsSoldLevel3;    //< by Animal.Type
    public bool colorBonus;
    public bool displayWarning;         //< some animal is hungry, sad or sick (TopBar)

    private const int MaxAnimalsOfAType = 15;
    /// <summary>
    /// Datas.Buildings slot that a type needs beyond MaxAnimalWithoutBuilduing, -1 for none.
    /// </summary>
    private static readonly int[] _buildingOfType = { 2, 3, 4, 5, 6, 8, 7, -1, 8, 9, -1, -1 };

    private AnimalManager()
    {
    }

    /// <summary>
    /// Created on first access; every caller shares this one instance.
    /// </summary>
    public static AnimalManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AnimalManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// The animal is made from the type's prefab, somewhere on its spot. Its name is the name of its
    /// GameObject (empty names are allowed); size is its UpgradeLevel, with the scale Upgrade gives.
    /// </summary>
    public Animal addAnimal(Animal.Type type, string name, int size, int color)
    {
        Animal prefab = GameManager.Instance.CurrentPlayer.IngameAssets.animalPrefabs[(int)type];
        Vector3 position = prefab.AnimalSpot + new Vector3(Random.Range(-prefab.AnimalSpotRadius, prefab.AnimalSpotRadius), 0f, Random.Range(-prefab.AnimalSpotRadius, prefab.AnimalSpotRadius));
        Animal animal = Object.Instantiate(prefab, position, Quaternion.identity) as Animal;

        animal.gameObject.name = name;
        animal.UpgradeLevel = size;
        animal.Color = color;
        float scale = 1.8f + 0.9f * size;
        animal.transform.localScale = new Vector3(scale, scale, scale);

        animals.Add(animal);
        return animal;
    }

    public void AnimalLeave(Animal animal)
    {
        animals.Remove(animal);
        Object.Destroy(animal.gameObject);
    }

    /// <summary>
    /// True when this animal is one too many: past MaxAnimalWithoutBuilduing of its type while the
    /// type's building is missing, or past MaxAnimalWithoutThrough while there is no trough.
    /// Animals are told apart by type and name, in list order.
    /// </summary>
    public bool TestExcessAnimal(Animal.Type type, string name)
    {
        Player player = GameManager.Instance.CurrentPlayer;
        int building = NumberBuildingAnimal((int)type);
        if (building != -1 && player.Inventory.Buildings[building] == null
            && animals.FindAll(a => a.type == type).FindIndex(a => a.name == name) >= player.MaxAnimalWithoutBuilduing[(int)type])
        {
            return true;
        }
        return player.Inventory.Buildings[0] == null && animals.FindIndex(a => a.type == type && a.name == name) >= player.MaxAnimalWithoutThrough;
    }

    /// <summary>
    /// True when number more animals would pass maxAnimals.
    /// </summary>
    public bool TestTooManyAnimals(int number)
    {
        return animals.Count + number > maxAnimals;
    }

    /// <summary>
    /// True when number more animals of this type would pass the most a farm holds of one type.
    /// </summary>
    public bool AnimalNumberMax(int animalTypeIndex, int number)
    {
        return animals.FindAll(a => (int)a.type == animalTypeIndex).Count + number > MaxAnimalsOfAType;
    }

    /// <summary>
    /// The types that produce (Animal.Upgrade): their size is chosen at the fair.
    /// </summary>
    public bool IsProducter(int animalTypeIndex)
    {
        Animal.Type type = (Animal.Type)animalTypeIndex;
        return type == Animal.Type.Compso || type == Animal.Type.Parasauro || type == Animal.Type.Velo
            || type == Animal.Type.Stego || type == Animal.Type.Diplo;
    }

    /// <summary>
    /// -1 gives the trough (0), which every animal needs past MaxAnimalWithoutThrough.
    /// </summary>
    public int NumberBuildingAnimal(int animalTypeIndex)
    {
        return animalTypeIndex == -1 ? 0 : _buildingOfType[animalTypeIndex];
    }
}
