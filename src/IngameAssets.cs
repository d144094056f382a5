/*
 * Holds the in-game prefabs, GUI skins and textures that a scene assigns in the Inspector. It has
 * no logic and no static instance, so a caller needs a direct reference to the component. Array
 * lengths come from the Inspector, so any index a caller uses must fit the sizes set there.
 */
using UnityEngine;

public class IngameAssets : MonoBehaviour
{
	// Prefabs et Animaux
	public Animal[] animalPrefabs;
	public GameObject[] buildingPrefabs;
	
	public GameObject[] objectOneSeasonOnlyPrefabs;
	
	// GUISkins
	public GUISkin TopBarSkin;
	public GUISkin ObjectiveSkin;
	
	// Backgrounds + buttons...
	public GameObject[] FXRender;
	
	public Texture Coin;
	public Texture Clock;
	public Texture TimeLapse;
	public Texture IconMoneyBag;
	public Texture IconMoodHappy;
	public Texture IconMoodNeutral;
	public Texture IconMoodSad;
	public Texture IconSablier;
	public Texture[] TopBarJaugeEmpty;
	public Texture[] TopBarJaugeFull;
	public Texture[] TopBarIconBack;
	public Texture[] ClockSeasonDeco;
	public Texture IconStar;
	public Texture IconWarning;
	public Texture IconAnimalSize;
	
	public Texture PictoInfo;
	
	public Texture RightArrow;
	public Texture LeftArrow;
	
	// Menus inputs and others
	public GUISkin BottomBarSkin;
	public Texture[] BottomBarBackground;
	
	public Texture CleanAlone;
	public Texture CleanFarmAlone;
	public Texture CleanAnimalAlone;
	public Texture FeedTexture;
	public Texture HealTexture;
	public Texture FairTexture;
	public Texture ShopTexture;
	public Texture StockTexture;
	public Texture QuitTexture;
	
	public Texture[] EmptyIcon;
	public Texture[] InactiveIcon;
	public Texture[] PushedIcon;
	public Texture[] HoverIcon;
	
	public Texture AnimalJaugesBack;
	public Texture AnimalJaugesEmpty;
	public Texture AnimalJaugesFoodFull;
	public Texture AnimalJaugesHappinessFull;
	
	public Texture[] IngameMenuBack;
	
	public Texture IngameMenuItemBack;
	public Texture IngameMenuItemDesc;
	
	public Texture IngameMenuFullWhiteBackground;

	public Texture IngameMenu2TabLeftBackground;
	public Texture IngameMenu2TabRightBackground;
	
	public Texture IngameMenu3TabLeftBackground;
	public Texture IngameMenu3TabRightBackground;
	public Texture IngameMenu3TabCenterBackground;
	
	public Texture TextFieldBackground;
	
	public GUISkin EventSkin;
	public Texture Newspaper;
	public Texture[] Newspaper_pictures;
	
	public Texture RedArrow;
	
	public Texture SkipTuto;
	public Texture LogoTexture;
	
	public Texture JaugeRedFull;
	public Texture JaugeYellowFull;
	
	public Texture Lock;
	public Texture Win;
	
	public Texture[] FoodTextures;
	public Texture[] MedicineTextures;
	public Texture[] ProductionTextures;
	public Texture UpgradeTexture;
	public Texture[] DiseaseTextures;
	public Texture[] BuildingTextures;
	
	public Texture[] AnimalColorsTextures;
	public Texture[] AnimalMoodTextures;
	
	/// <summary>
	/// A single GameObject reference, not an array, unlike the prefab lists above.
	/// </summary>
	public GameObject GroundCollision;
}
