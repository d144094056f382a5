using System.Collections.Generic;

///--------------------------------------------------------------------------------
/// <summary>
/// The game's fixed tables: the enums of seasons, consumables and buildings, the item counts and
/// the lists of texts. Each list is in the order its callers index it.
/// </summary>
public static class Datas
{
    /// <summary>
    /// EventManager stores 0 for Dry and 1 for Wet. The names are appended to skin style names
    /// ("HayButtonDry").
    /// </summary>
    public enum Seasons { Dry = 0, Wet = 1, Autumn }

    /// <summary>
    /// Inventory.Consumables order: the foods, then the medicines. Medicine i cures the animals
    /// whose foodType is food i (Animal.Cure).
    /// </summary>
    public enum Consumables { Meat, Plants, Fish, MeatEaterMedicine, PlantEaterMedicine, FishEaterMedicine }

    /// <summary>
    /// Slot of Inventory.Buildings. 0..9 are sold in the shop (2..9 are the animals' buildings), 10..17
    /// are goal rewards. A name is also the scene object "Cluster_" + name that the building replaces.
    /// </summary>
    public enum Buildings
    {
        Trough, Hangar, Stable, Aviary, HenHouse, Paddock, Cave, MudPit, Lake, TrexPen,
        Zodiac, GhettoBlaster, Netsite, Volcano, Laboratory, RockCarving, CommunicationStation, Jeep
    }

    public static int numberFoods = 3;              //< foods at the head of Consumables
    public static int numberFoodsBonus = 4;         //< bonus foods at the head of ConsumablesBonus (the 5th is the vaccine)
    public static int numberBuildingsBonus = 10;    //< shop buildings; the first reward building
    public static int numberAnimalBonus = 10;       //< fair animal types; the first reward animal

    public static List<LocalizationID> FoodNames = new List<LocalizationID>() { LocalizationID.LANG_FOOD_MEAT, LocalizationID.LANG_FOOD_PLANTS, LocalizationID.LANG_FOOD_FISH };
    public static List<LocalizationID> FoodDesc = new List<LocalizationID>() { LocalizationID.LANG_FOOD_MEAT_DESC, LocalizationID.LANG_FOOD_PLANTS_DESC, LocalizationID.LANG_FOOD_FISH_DESC };
    public static List<LocalizationID> MedicNames = new List<LocalizationID>() { LocalizationID.LANG_MEDIC_MEAT, LocalizationID.LANG_MEDIC_PLANTS, LocalizationID.LANG_MEDIC_FISH };
    public static List<LocalizationID> MedicDesc = new List<LocalizationID>() { LocalizationID.LANG_MEDIC_MEAT_DESC, LocalizationID.LANG_MEDIC_PLANTS_DESC, LocalizationID.LANG_MEDIC_FISH_DESC };

    /// <summary>
    /// FoodNames then MedicNames: the index is the Inventory.Consumables slot.
    /// </summary>
    public static List<LocalizationID> FoodMedicNames = new List<LocalizationID>() {
        LocalizationID.LANG_FOOD_MEAT, LocalizationID.LANG_FOOD_PLANTS, LocalizationID.LANG_FOOD_FISH,
        LocalizationID.LANG_MEDIC_MEAT, LocalizationID.LANG_MEDIC_PLANTS, LocalizationID.LANG_MEDIC_FISH };

    /// <summary>
    /// Inventory.ConsumablesBonus order: bacon (Compso), fern (Parasauro), squid (Plesio), bone (meat
    /// eaters), then the vaccine. The descriptions are also the goal reward texts.
    /// </summary>
    public static List<LocalizationID> ConsumablesBonusNames = new List<LocalizationID>() {
        LocalizationID.LANG_ITEM_BACON, LocalizationID.LANG_ITEM_FERN, LocalizationID.LANG_ITEM_SQUID, LocalizationID.LANG_ITEM_BONE, LocalizationID.LANG_ITEM_VACCINE };
    public static List<LocalizationID> ConsumablesBonusDesc = new List<LocalizationID>() {
        LocalizationID.LANG_BONUS_BACON, LocalizationID.LANG_BONUS_FERN, LocalizationID.LANG_BONUS_SQUID, LocalizationID.LANG_BONUS_BONE, LocalizationID.LANG_BONUS_VACCINE };

    /// <summary>
    /// Inventory.Production order: Parasauro, Compso, Velo, Diplo, Stego (Animal.Upgrade).
    /// </summary>
    public static List<LocalizationID> ProductionNames = new List<LocalizationID>() {
        LocalizationID.LANG_PROD_EGGS, LocalizationID.LANG_PROD_MILK, LocalizationID.LANG_PROD_FEATHERS, LocalizationID.LANG_PROD_DUNG, LocalizationID.LANG_PROD_SCALES };
    public static List<LocalizationID> ProductionDesc = new List<LocalizationID>() {
        LocalizationID.LANG_PROD_EGGS_DESC, LocalizationID.LANG_PROD_MILK_DESC, LocalizationID.LANG_PROD_FEATHERS_DESC, LocalizationID.LANG_PROD_DUNG_DESC, LocalizationID.LANG_PROD_SCALES_DESC };

    /// <summary>
    /// By Buildings slot. The reward buildings (10..17) are described by their goal reward texts.
    /// </summary>
    public static List<LocalizationID> BuildingNames = new List<LocalizationID>() {
        LocalizationID.LANG_BUILDING_TROUGH, LocalizationID.LANG_BUILDING_HANGAR, LocalizationID.LANG_BUILDING_STABLE, LocalizationID.LANG_BUILDING_AVIARY,
        LocalizationID.LANG_BUILDING_HENHOUSE, LocalizationID.LANG_BUILDING_PADDOCK, LocalizationID.LANG_BUILDING_CAVE, LocalizationID.LANG_BUILDING_MUDPIT,
        LocalizationID.LANG_BUILDING_LAKE, LocalizationID.LANG_BUILDING_TREXPEN, LocalizationID.LANG_BUILDING_ZODIAC, LocalizationID.LANG_BUILDING_GHETTO_BLASTER,
        LocalizationID.LANG_BUILDING_NETSITE, LocalizationID.LANG_BUILDING_VOLCANO, LocalizationID.LANG_BUILDING_LABORATORY, LocalizationID.LANG_BUILDING_ROCK_CARVING,
        LocalizationID.LANG_BUILDING_COMMUNICATION_STATION, LocalizationID.LANG_BUILDING_JEEP };
    public static List<LocalizationID> BuildingDesc = new List<LocalizationID>() {
        LocalizationID.LANG_BUILDING_TROUGH_DESC, LocalizationID.LANG_BUILDING_HANGAR_DESC, LocalizationID.LANG_BUILDING_STABLE_DESC, LocalizationID.LANG_BUILDING_AVIARY_DESC,
        LocalizationID.LANG_BUILDING_HENHOUSE_DESC, LocalizationID.LANG_BUILDING_PADDOCK_DESC, LocalizationID.LANG_BUILDING_CAVE_DESC, LocalizationID.LANG_BUILDING_MUDPIT_DESC,
        LocalizationID.LANG_BUILDING_LAKE_DESC, LocalizationID.LANG_BUILDING_TREXPEN_DESC, LocalizationID.LANG_BONUS_ZODIAC, LocalizationID.LANG_BONUS_GHETTO_BLASTER,
        LocalizationID.LANG_BONUS_NETSITE, LocalizationID.LANG_BONUS_VOLCANO, LocalizationID.LANG_BONUS_LABORATORY, LocalizationID.LANG_BONUS_ROCK_CARVING,
        LocalizationID.LANG_BONUS_COMMUNICATION_STATION, LocalizationID.LANG_BONUS_JEEP };

    /// <summary>
    /// By Animal.Type: the ten fair animals, then the reward animals TrexGirl and Dog.
    /// </summary>
    public static List<LocalizationID> AnimalNames = new List<LocalizationID>() {
        LocalizationID.LANG_ANIMAL_COMPSO, LocalizationID.LANG_ANIMAL_PTERANO, LocalizationID.LANG_ANIMAL_PARASAURO, LocalizationID.LANG_ANIMAL_VELO,
        LocalizationID.LANG_ANIMAL_STEGO, LocalizationID.LANG_ANIMAL_PLESIO, LocalizationID.LANG_ANIMAL_TRICERATOPS, LocalizationID.LANG_ANIMAL_DIPLO,
        LocalizationID.LANG_ANIMAL_SPINO, LocalizationID.LANG_ANIMAL_TREX, LocalizationID.LANG_ANIMAL_TREXGIRL, LocalizationID.LANG_ANIMAL_DOG };
    public static List<LocalizationID> AnimalDescriptions = new List<LocalizationID>() {
        LocalizationID.LANG_ANIMAL_COMPSO_DESC, LocalizationID.LANG_ANIMAL_PTERANO_DESC, LocalizationID.LANG_ANIMAL_PARASAURO_DESC, LocalizationID.LANG_ANIMAL_VELO_DESC,
        LocalizationID.LANG_ANIMAL_STEGO_DESC, LocalizationID.LANG_ANIMAL_PLESIO_DESC, LocalizationID.LANG_ANIMAL_TRICERATOPS_DESC, LocalizationID.LANG_ANIMAL_DIPLO_DESC,
        LocalizationID.LANG_ANIMAL_SPINO_DESC, LocalizationID.LANG_ANIMAL_TREX_DESC, LocalizationID.LANG_BONUS_TREX_GIRL, LocalizationID.LANG_BONUS_DOG };
    public static List<LocalizationID> AnimalDefaultNames = new List<LocalizationID>() {
        LocalizationID.LANG_NAME_1, LocalizationID.LANG_NAME_2, LocalizationID.LANG_NAME_3, LocalizationID.LANG_NAME_4, LocalizationID.LANG_NAME_5, LocalizationID.LANG_NAME_6,
        LocalizationID.LANG_NAME_7, LocalizationID.LANG_NAME_8, LocalizationID.LANG_NAME_9, LocalizationID.LANG_NAME_10, LocalizationID.LANG_NAME_11, LocalizationID.LANG_NAME_12 };

    /// <summary>
    /// By Animal.Type of the fair animals: no room left for this type.
    /// </summary>
    public static List<LocalizationID> LimitAnimalMessage = new List<LocalizationID>() {
        LocalizationID.LANG_DIDACTICIAL_TOO_MANY_COMPSO, LocalizationID.LANG_DIDACTICIAL_TOO_MANY_PTERANO, LocalizationID.LANG_DIDACTICIAL_TOO_MANY_PARASAURO,
        LocalizationID.LANG_DIDACTICIAL_TOO_MANY_VELO, LocalizationID.LANG_DIDACTICIAL_TOO_MANY_STEGO, LocalizationID.LANG_DIDACTICIAL_TOO_MANY_PLESIO,
        LocalizationID.LANG_DIDACTICIAL_TOO_MANY_TRICERATOPS, LocalizationID.LANG_DIDACTICIAL_TOO_MANY_DIPLO, LocalizationID.LANG_DIDACTICIAL_TOO_MANY_SPINO,
        LocalizationID.LANG_DIDACTICIAL_TOO_MANY_TYRANNO };

    /// <summary>
    /// Stock tabs: food, medicine, production.
    /// </summary>
    public static List<LocalizationID> InventoryCategories = new List<LocalizationID>() {
        LocalizationID.LANG_STOCK_FOOD, LocalizationID.LANG_STOCK_MEDICINE, LocalizationID.LANG_STOCK_PRODUCTION };

    /// <summary>
    /// Put before a hint: 0 and 1 praise, 2 calls attention, 3 and 4 alarm.
    /// </summary>
    public static List<LocalizationID> SpecialExpressionMessage = new List<LocalizationID>() {
        LocalizationID.LANG_EXPRESSION_BRAVO, LocalizationID.LANG_EXPRESSION_GREAT, LocalizationID.LANG_EXPRESSION_HEY,
        LocalizationID.LANG_EXPRESSION_OH_NO, LocalizationID.LANG_EXPRESSION_WATCH_OUT };

    /// <summary>
    /// The guide's hints; the index is also that of Player.DidacticielMessagesDisplayed. No code
    /// reads 2-6, 9, 11, 28 and 30: they hold the later hints at their indices.
    /// </summary>
    public static List<LocalizationID> DidacticielMessage = new List<LocalizationID>() {
        LocalizationID.LANG_DIDACTICIAL_HUNGRY,                 // 0  an animal's food under 20 (Animal.UpdateFood)
        LocalizationID.LANG_DIDACTICIAL_SAD,                    // 1  an animal's happiness under 20 (Animal.UpdateHappiness)
        LocalizationID.LANG_DIDACTICIAL_FARM_DIRTY,             // 2  the farm ground is dirty
        LocalizationID.LANG_DIDACTICIAL_ANIMAL_LEFT,            // 3  an animal left the farm
        LocalizationID.LANG_DIDACTICIAL_TOO_MANY_ANIMALS,       // 4  more animals than the farm can hold
        LocalizationID.LANG_DIDACTICIAL_WET_SEASON,             // 5  the wet season begins
        LocalizationID.LANG_DIDACTICIAL_DRY_SEASON,             // 6  the dry season begins
        LocalizationID.LANG_DIDACTICIAL_STOCK,                  // 7  the stock opens (BottomBar)
        LocalizationID.LANG_DIDACTICIAL_GOOD_FARM,              // 8  every animal is well (MenuManager: LastMessageIsGoodFarm)
        LocalizationID.LANG_DIDACTICIAL_NIGHT,                  // 9  night falls
        LocalizationID.LANG_DIDACTICIAL_NO_MORE_FOOD,           // 10 no meat left after a feed (Animal.Feed, Compso.Feed)
        LocalizationID.LANG_DIDACTICIAL_LEVEL_UP,               // 11 the player goes up a level
        LocalizationID.LANG_DIDACTICIAL_NEW_BUILDING,           // 12 a building was bought (ShopMenu)
        LocalizationID.LANG_DIDACTICIAL_PRODUCT_SOLD,           // 13 a production was sold (ShopMenu)
        LocalizationID.LANG_DIDACTICIAL_DIRTY,                  // 14 an animal's cleanliness under 20 (Animal.UpdateClean)
        LocalizationID.LANG_DIDACTICIAL_COMPSO_HUNGRY,          // 15 a Compso is hungry (Animal.DoHourlyCheck)
        LocalizationID.LANG_DIDACTICIAL_SICK,                   // 16 an animal is sick (arrow on the heal button)
        LocalizationID.LANG_DIDACTICIAL_FULL_GROWN,             // 17 an animal reached level 3 (arrow on the fair button)
        LocalizationID.LANG_DIDACTICIAL_COMPSO_PRODUCTION,      // 18 Animal.Upgrade, by type
        LocalizationID.LANG_DIDACTICIAL_PTERANO_GROWN,          // 19
        LocalizationID.LANG_DIDACTICIAL_PARASAURO_PRODUCTION,   // 20
        LocalizationID.LANG_DIDACTICIAL_VELO_PRODUCTION,        // 21
        LocalizationID.LANG_DIDACTICIAL_STEGO_PRODUCTION,       // 22
        LocalizationID.LANG_DIDACTICIAL_PLESIO_GROWN,           // 23
        LocalizationID.LANG_DIDACTICIAL_TRICERATOPS_GROWN,      // 24
        LocalizationID.LANG_DIDACTICIAL_DIPLO_PRODUCTION,       // 25
        LocalizationID.LANG_DIDACTICIAL_SPINO_GROWN,            // 26
        LocalizationID.LANG_DIDACTICIAL_TREX_GROWN,             // 27
        LocalizationID.LANG_DIDACTICIAL_FARMER,                 // 28 the farmer shows himself (TutorialWindow: then both guides speak)
        LocalizationID.LANG_DIDACTICIAL_TRICERATOPS_BOUGHT,     // 29 a Triceratops was bought (FairMenu)
        LocalizationID.LANG_DIDACTICIAL_NEWSPAPER,              // 30 the first newspaper
        LocalizationID.LANG_DIDACTICIAL_STILL_SICK              // 31 animals still sick (TutorialWindow drops it when none is)
    };

    /// <summary>
    /// The intro tutorial, by TutorialWindow.textNumber. Steps 4, 8, 10 and 14 only wait for the
    /// player; after the last step the fair opens.
    /// </summary>
    public static List<LocalizationID> texts = new List<LocalizationID>() {
        LocalizationID.LANG_TUTO_WELCOME, LocalizationID.LANG_TUTO_COMPSO, LocalizationID.LANG_TUTO_FEED_BUTTON, LocalizationID.LANG_TUTO_FEED_DRAG,
        LocalizationID.LANG_TUTO_WAIT_EAT, LocalizationID.LANG_TUTO_FEED_MORE, LocalizationID.LANG_TUTO_CLEAN_BUTTON, LocalizationID.LANG_TUTO_CLEAN_DRAG,
        LocalizationID.LANG_TUTO_WAIT_CLEAN, LocalizationID.LANG_TUTO_TIME, LocalizationID.LANG_TUTO_WAIT_PRODUCTION, LocalizationID.LANG_TUTO_COLLECT,
        LocalizationID.LANG_TUTO_SHOP_BUTTON, LocalizationID.LANG_TUTO_SELL_TAB, LocalizationID.LANG_TUTO_WAIT_SELL, LocalizationID.LANG_TUTO_BUY_FOOD,
        LocalizationID.LANG_TUTO_FAIR_BUTTON };

    /// <summary>
    /// One per goal, by the goal number of Objectives.FillListObjective.
    /// </summary>
    public static List<LocalizationID> BonusDescriptions = Range(LocalizationID.LANG_GOAL_0, 56);

    /// <summary>
    /// One per newspaper event, by EventManager's event number.
    /// </summary>
    public static List<LocalizationID> EventTitles = Range(LocalizationID.LANG_EVENT_TITLE_0, 35);
    public static List<LocalizationID> EventDescriptions = Range(LocalizationID.LANG_EVENT_DESC_0, 35);

    /// <summary>
    /// count consecutive names of LocalizationID from first.
    /// </summary>
    static List<LocalizationID> Range(LocalizationID first, int count)
    {
        List<LocalizationID> list = new List<LocalizationID>();
        for (int i = 0; i < count; i++)
        {
            list.Add(first + i);
        }
        return list;
    }
}

/// <summary>
/// BottomBar.OpenMenu numbers (0 the fair, 1 the shop), also its currentButtonClicked (0 feed, 1 clean).
/// </summary>
public enum BOTTOMMENU { FARM = 0, MARKET = 1 }

// Named by using directives of the scripts; nothing they use lives in them.
namespace Myfarm2013 { }
namespace States { }
