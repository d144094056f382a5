/*
 * Runs an in-game shop window drawn with Unity's immediate-mode GUI. It has a buy tab and a sell
 * tab, and each pages through items two at a time. Start builds parallel name, description and
 * icon lists for both tabs from the static catalogue in Datas and the current player's inventory.
 * It also counts how many entries each category adds, so later code can map a list position back
 * to a catalogue or inventory slot. OnGUI draws the window and handles clicks, BuyPrice and
 * SellPrice price a list position, and SellItem changes the inventory and money. After a purchase,
 * or a sale that empties a slot, Start runs again so the lists match the inventory, and the
 * navigation index is then restored.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ShopMenu : BaseMenuIngame
{
	/// <summary>
	/// Box drawn behind each item's description. Start takes it and the two tab backgrounds below
	/// from the ingame asset set.
	/// </summary>
	private Texture _itemDescriptionBox;
	private Texture _tabBackRight;
	private Texture _tabBackLeft;
	/// <summary>
	/// Wraps the inherited _skin. Start assigns the common menu skin, and OnGUI installs it as
	/// GUI.skin on every pass.
	/// </summary>
	private GUISkin skin { get { return _skin; } set { _skin = value; } }
	private Texture background { get { return _backgroundTexture; } }

	/// <summary>
	/// Building catalogue index to show first. If that building is listed, Start moves
	/// _navigationIndex to its slot in the buy list, then resets this field to -1 so later rebuilds
	/// ignore it.
	/// </summary>
	public int buildingToFocusOnStart = -1;
	/// <summary>
	/// When 0 or above, this is used directly as a buy list position, not as a catalogue index.
	/// Start consumes it and resets it to -1.
	/// </summary>
	public int foodMedecineToFocusOnStart = -1;

	/// <summary>
	/// Buy tab lists are kept parallel: entry k of names, descriptions and icons all describe the
	/// same item, so every add or remove must touch all three.
	/// </summary>
	private List<LocalizationID> itemToBuyNames = new List<LocalizationID>();
	private List<LocalizationID> itemToBuyDesc = new List<LocalizationID>();
	private List<Texture> itemToBuyIcons = new List<Texture>();

	/// <summary>
	/// Sell tab lists are parallel in the same way. They are ordered as productions, foods,
	/// medicines, food bonuses, medicine bonuses, then owned buildings.
	/// </summary>
	private List<LocalizationID> itemToSellNames = new List<LocalizationID>();
	private List<LocalizationID> itemToSellDesc = new List<LocalizationID>();
	private List<Texture> itemToSellIcons = new List<Texture>();

	/// <summary>
	/// Building catalogue indices ordered by current season price, cheapest first. Start builds it,
	/// and it orders the buildings in both tabs.
	/// </summary>
	private List<int> buildingRealIndex = new List<int>();

	/// <summary>
	/// Cleared when the stock limit dialog opens, which hides the whole window. Only Start sets it
	/// back to true.
	/// </summary>
	private bool displayWindow = true;
	
	/// <summary>
	/// List position shown in the left card; the right card shows the next position. It is reset to
	/// 0 when switching tabs.
	/// </summary>
	public int _navigationIndex;


	/// <summary>
	/// 0 selects the buy tab; any other value selects the sell tab. Start resets it to 0.
	/// </summary>
	private int _currentMenu;

	/// <summary>
	/// Number of active medicine bonuses added to the buy list. Together with _numberFoodBonus it
	/// fixes the boundaries between buy list sections.
	/// </summary>
	private int _numberMedecineBonus;

	private int _numberFoodBonus;

	/// <summary>
	/// Sizes of the sell list sections, counted in Start. Their running sums give the boundaries
	/// that SellPrice, SellItem and ProductToSell use to classify a position.
	/// </summary>
	private int _numberProductionSell;
	
	/// <summary>
	/// Sell list position of a building waiting on the confirmation dialog; onConfirmation sells
	/// it.
	/// </summary>
	private int _itemToSell;
	/// <summary>
	/// Set by SellItem on any non-building sale. OnGUI reads it to show tutorial message 13.
	/// </summary>
	private bool soldProduct;

	/// <summary>
	/// Catalogue index of the goods item last priced by SellPrice. SellItem reads it right after
	/// calling SellPrice to know which inventory slot to change.
	/// </summary>
	private int _numberActualSell;
	
	private int _numberFoodSell;
	
	private int _numberFoodBonusSell;
	
	private int _numberMedicineSell;

	private int _numberMedicineBonusSell;
	
	/// <summary>
	/// Number of non-building entries in the sell list; positions at or above it are buildings.
	/// </summary>
	private int _nbProductsTotalSell;

	/// <summary>
	/// Seconds counter that Update loops between 0 and 2, used to blink unaffordable prices.
	/// </summary>
	private float timerText;
	

	/// <summary>
	/// Styles with fonts scaled to screen height, built in Start.
	/// </summary>
	private GUIStyle _Description;
	private GUIStyle _HayLongButton;
	private GUIStyle _HayLongButtonInactive;
	private GUIStyle _HayButton;
	private GUIStyle _Titles;
	private GUIStyle _TitleName;



	
	/// <summary>
	/// Builds both tab lists from scratch. Buy and sell actions also call it, so it clears each
	/// list before filling it and recounts every section. The buy list order is fixed: foods,
	/// active food bonuses, medicines, active medicine bonuses, then unbought buildings by price.
	/// BuyPrice and the purchase code depend on that order and on _numberFoodBonus and
	/// _numberMedecineBonus matching the entries added.
	/// </summary>
	void Start()
	{
		// Init runs first because the asset references read below come from _ingameAssets.
		Init();
		_itemDescriptionBox = _ingameAssets.IngameMenuItemDesc;
		_tabBackRight = _ingameAssets.IngameMenu2TabRightBackground;
		_tabBackLeft = _ingameAssets.IngameMenu2TabLeftBackground;
		CommonAssets commonAssets = GameManager.Instance.CommonAssets;
		skin = commonAssets.CommonMenuSkin;
		// Reset on every rebuild, so a window hidden by the stock limit dialog shows again.
		displayWindow = true;
		_currentMenu = 0;
		_numberFoodBonus = 0;
		_numberMedecineBonus = 0;
		
		itemToBuyNames.Clear();
		itemToBuyDesc.Clear();
		itemToBuyIcons.Clear();
		
		itemToBuyNames.AddRange(Datas.FoodNames);
		itemToBuyDesc.AddRange(Datas.FoodDesc);

		if (foodMedecineToFocusOnStart >= 0)
		{
			_navigationIndex = foodMedecineToFocusOnStart;
			foodMedecineToFocusOnStart = -1;
		}

		// The bonus flag lists are shared: the first numberFoodsBonus entries are food bonuses and
		// the rest are medicine bonuses. This loop covers the food bonuses, and the medicine loop
		// below starts at numberFoodsBonus. A bonus is offered only if both its buy flag and its
		// active flag are set.
		for (int i = 0; i < Datas.numberFoodsBonus; i++)
		{
			if (GameManager.Instance.CurrentPlayer.Inventory. BonusBuyActive[i] && GameManager.Instance.CurrentPlayer.Inventory.BonusActive[i])
			{
				_numberFoodBonus ++;
				itemToBuyNames.Add(Datas.ConsumablesBonusNames[i]);
				itemToBuyDesc.Add(Datas.ConsumablesBonusDesc[i]);
			}
		}
		
		itemToBuyNames.AddRange(Datas.MedicNames);
		itemToBuyDesc.AddRange(Datas.MedicDesc);
		
		// Medicine bonuses run from numberFoodsBonus to the end of the flag list and are appended
		// after the plain medicines.
		for (int i=Datas.numberFoodsBonus; i < GameManager.Instance.CurrentPlayer.Inventory.BonusBuyActive.Count; i++)
		{
			if (GameManager.Instance.CurrentPlayer.Inventory. BonusBuyActive[i] && GameManager.Instance.CurrentPlayer.Inventory.BonusActive[i])
			{
				_numberMedecineBonus ++;
				itemToBuyNames.Add(Datas.ConsumablesBonusNames[i]);
				itemToBuyDesc.Add(Datas.ConsumablesBonusDesc[i]);
			}
		}
		
		// Two copies of the season's building prices: one gets sorted, the other stays unsorted so
		// indices can be looked back up.
		List<int> BuildingPricesSort = new List<int>();
		List<int> BuildingPricesIndex = new List<int>();

		for (int i = 0; i < Datas.numberBuildingsBonus; i++)
		{
			if (GameManager.Instance.CurrentPlayer.CurrentSeason == Datas.Seasons.Dry)
			{
				BuildingPricesSort.Add(GameManager.Instance.CurrentPlayer.BuildingPricesDry[i]);
				BuildingPricesIndex.Add(GameManager.Instance.CurrentPlayer.BuildingPricesDry[i]);
			}
			else
			{
				BuildingPricesSort.Add(GameManager.Instance.CurrentPlayer.BuildingPricesWet[i]);
				BuildingPricesIndex.Add(GameManager.Instance.CurrentPlayer.BuildingPricesWet[i]);
			}
		}


		int indexSort = 0;

		BuildingPricesSort.Sort();
		buildingRealIndex.Clear();

		// For each sorted price, finds its first remaining match in the unsorted copy and
		// overwrites it with -1, so equal prices map to distinct buildings. Example: prices 300,
		// 100, 300 sort to 100, 300, 300 and give indices 1, 0, 2.
		for (int i = 0; i < Datas.numberBuildingsBonus; i++)
		{
			indexSort = BuildingPricesIndex.FindIndex(0, Datas.numberBuildingsBonus, delegate(int b) { return b.Equals(BuildingPricesSort[i]); });
			buildingRealIndex.Add(indexSort);
			BuildingPricesIndex[indexSort] = -1;
		}
	
		// Only buildings the player does not own (a null slot) enter the buy list, cheapest first.
		// If the focus building is among them, the navigation index moves to its new position.
		for (int i = 0; i < buildingRealIndex.Count; i++)
		{
			if (i < Datas.numberBuildingsBonus && GameManager.Instance.CurrentPlayer.Inventory.Buildings[buildingRealIndex[i]] == null)
			{
				itemToBuyNames.Add(Datas.BuildingNames[buildingRealIndex[i]]);
				if (buildingToFocusOnStart == buildingRealIndex[i])
				{
					_navigationIndex = itemToBuyNames.Count - 1;
					buildingToFocusOnStart = -1;
				}
			}
		}
	
		// Descriptions use the same filter and order as the names above, so the two lists stay
		// aligned.
		for (int i = 0; i < Datas.BuildingDesc.Count; i++)
		{
			if (i < Datas.numberBuildingsBonus && GameManager.Instance.CurrentPlayer.Inventory.Buildings[buildingRealIndex[i]] == null)
			{
				itemToBuyDesc.Add(Datas.BuildingDesc[buildingRealIndex[i]]);
			}
		}
		
		// FoodTextures holds the plain food icons followed by the food bonus icons. The bonus icon
		// at texture i matches bonus flag i minus the food count, and is added under the same two
		// flags as its name so icons line up with names.
		for(int i = 0; i < _ingameAssets.FoodTextures.Length; i ++)
		{
			if(i < Datas.FoodNames.Count)
				{
					itemToBuyIcons.Add(_ingameAssets.FoodTextures[i]);
				}
				else
				{
					if (GameManager.Instance.CurrentPlayer.Inventory. BonusBuyActive[i - Datas.FoodNames.Count])
					{
						if (GameManager.Instance.CurrentPlayer.Inventory.BonusActive[i-Datas.FoodNames.Count])
						{
							itemToBuyIcons.Add(_ingameAssets.FoodTextures[i]);
						}
					}
				}
		}
			// Medicine icons follow the same pattern, but the bonus flag index is shifted by
			// numberFoodsBonus because medicine bonuses come after food bonuses in the flag lists.
			// Example: with 3 medicines and 2 food bonuses, texture 4 checks flag 3.
			for(int i = 0; i < _ingameAssets.MedicineTextures.Length; i ++)
		{
			if(i < Datas.MedicNames.Count)
				{
					itemToBuyIcons.Add(_ingameAssets.MedicineTextures[i]);
				}
				else
				{
				if (GameManager.Instance.CurrentPlayer.Inventory. BonusBuyActive[i - Datas.MedicNames.Count +Datas.numberFoodsBonus])
					{
						if (GameManager.Instance.CurrentPlayer.Inventory.BonusActive[i-Datas.MedicNames.Count+Datas.numberFoodsBonus])
						{
							itemToBuyIcons.Add(_ingameAssets.MedicineTextures[i]);
						}						
					}
				}
		}
		// Building icons use the same unowned filter and price order as the building names.
		for(int i = 0; i < _ingameAssets.BuildingTextures.Length; i ++)
		{
			if (i < Datas.numberBuildingsBonus && GameManager.Instance.CurrentPlayer.Inventory.Buildings[buildingRealIndex[i]] == null)
			{
				itemToBuyIcons.Add(_ingameAssets.BuildingTextures[buildingRealIndex[i]]);
			}
		}
		
		itemToSellNames.Clear();
		itemToSellDesc.Clear();
		itemToSellIcons.Clear();
		
		_numberProductionSell = 0; 
		_numberFoodSell = 0;
		_numberFoodBonusSell = 0;
		_numberMedicineSell = 0;
		_numberMedicineBonusSell = 0;
		

		// Production goods with a nonzero count come first. The production catalogue index doubles
		// as the icon texture index.
		for (int i = 0; i < Datas.ProductionDesc.Count; i ++)
 		{
			if (GameManager.Instance.CurrentPlayer.Inventory.Production[i] != 0)
			{
				itemToSellNames.Add(Datas.ProductionNames[i]);
				itemToSellDesc.Add(Datas.ProductionDesc[i]);
				itemToSellIcons.Add(_ingameAssets.ProductionTextures[i]);
				_numberProductionSell ++;
			}
		}

		// Foods index Consumables from 0.
		for (int i = 0; i < Datas.FoodDesc.Count; i ++)
 		{
			if (GameManager.Instance.CurrentPlayer.Inventory.Consumables[i] != 0)
			{
				_numberFoodSell ++;
				itemToSellNames.Add(Datas.FoodNames[i]);
				itemToSellDesc.Add(Datas.FoodDesc[i]);
				itemToSellIcons.Add(_ingameAssets.FoodTextures[i]);
			}
		}
		// Medicines follow the foods in Consumables, so the medicine catalogue index is the
		// consumables index minus the food count.
		for (int i =Datas.FoodNames.Count ; i < GameManager.Instance.CurrentPlayer.Inventory.Consumables.Count; i ++)
 		{
			if (GameManager.Instance.CurrentPlayer.Inventory.Consumables[i] != 0)
			{
				_numberMedicineSell ++;
				itemToSellNames.Add(Datas.MedicNames[i - Datas.FoodNames.Count]);
				itemToSellDesc.Add(Datas.MedicDesc[i - Datas.FoodNames.Count]);
				itemToSellIcons.Add(_ingameAssets.MedicineTextures[i - Datas.FoodNames.Count]);
			}
		}
		// Food bonus icons sit in FoodTextures after the plain foods, hence the offset by
		// FoodNames.Count.
		for (int i = 0; i < Datas.numberFoodsBonus; i ++)
 		{
			if (GameManager.Instance.CurrentPlayer.Inventory.ConsumablesBonus[i] != 0)
			{
				_numberFoodBonusSell ++;
				itemToSellNames.Add(Datas.ConsumablesBonusNames[i]);
				itemToSellDesc.Add(Datas.ConsumablesBonusDesc[i]);
				itemToSellIcons.Add(_ingameAssets.FoodTextures[i + Datas.FoodNames.Count]);
			}
		}
		
		// Medicine bonus i maps to MedicineTextures at i minus numberFoodsBonus plus
		// MedicNames.Count. Example: with 2 food bonuses and 3 medicines, bonus 2 uses texture 3.
		for (int i=Datas.numberFoodsBonus;i <Datas.ConsumablesBonusNames.Count; i++)
		{
			if (GameManager.Instance.CurrentPlayer.Inventory.ConsumablesBonus[i] != 0)
			{
				_numberMedicineBonusSell ++;
				itemToSellNames.Add(Datas.ConsumablesBonusNames[i]);
				itemToSellDesc.Add(Datas.ConsumablesBonusDesc[i]);
				itemToSellIcons.Add(_ingameAssets.MedicineTextures[i-Datas.numberFoodsBonus + Datas.MedicNames.Count]);
			}
		}
		
		// Owned buildings, cheapest first, close the sell list. Their positions start at
		// _nbProductsTotalSell.
		for (int i = 0; i < Datas.BuildingNames.Count; i ++)
		{
			if (i < Datas.numberBuildingsBonus && GameManager.Instance.CurrentPlayer.Inventory.Buildings[buildingRealIndex[i]] != null)
			{
				itemToSellNames.Add(Datas.BuildingNames[buildingRealIndex[i]]);
				itemToSellDesc.Add(Datas.BuildingDesc[buildingRealIndex[i]]);
				itemToSellIcons.Add(_ingameAssets.BuildingTextures[buildingRealIndex[i]]);
			}
		}


		{
			// Style names are always built with the dry season suffix here, whatever the current
			// season.
			string Season = Datas.Seasons.Dry.ToString();

			// Font sizes use integer math evaluated left to right. At a screen height of 1000 this
			// gives 1000*6/10/15 = 40 pixels for titles and 600/33 = 18 for descriptions.
			_TitleName = LocalizationManager.Instance.AdaptFont(skin.label, Screen.height * 6 / 10 * 1 / 15);
	
			_Description = LocalizationManager.Instance.AdaptFont(skin.GetStyle("DescriptionLabel"), Screen.height * 6 / 10 * 1 / 33);
			
			_HayButton = LocalizationManager.Instance.AdaptFont(skin.GetStyle("HayButton" + Season), Screen.height * 1 / 30);
			_HayLongButton = LocalizationManager.Instance.AdaptFont(skin.GetStyle("HayLongButton" + Season), Screen.height * 6 / 10 * 1 / 15);
			_HayLongButtonInactive = LocalizationManager.Instance.AdaptFont(skin.GetStyle("HayLongButtonInactive" + Season), Screen.height * 6 / 10 * 1 / 15);
			
			_Titles = LocalizationManager.Instance.AdaptFont(skin.GetStyle("Titles"), Screen.height * 6 / 10 * 1 / 18);
		}
		
		// This total is the boundary between goods and buildings in the sell list.
		_nbProductsTotalSell = _numberProductionSell + _numberFoodSell + _numberMedicineSell + _numberFoodBonusSell + _numberMedicineBonusSell;

		
	}
		
	/// <summary>
	/// Adds frame time and wraps to 0 once the counter passes 2 seconds, so OnGUI sees a value
	/// cycling from about 0 to 2.
	/// </summary>
	void Update ()
	{
		timerText += Time.deltaTime;
		
		if (timerText > 2)
		{
			timerText = 0;
		}
	}
	
	/// <summary>
	/// Runs for every GUI event, so layout and click handling happen on each pass. After a buy or a
	/// sell, the indexes used in the current pass no longer match the rebuilt lists, so those paths
	/// close the group and return early.
	/// </summary>
	void OnGUI()
	{
	    // The window is 60% of screen height, and its width keeps the background image ratio.
	    // Example: a screen height of 1000 gives 600 by 963, with the width truncated by integer
	    // division.
	    int windowHeight = Screen.height * 6 / 10;

		int windowWidth = (windowHeight * 1470 / 915); // ratio largeur = ratio image

	    float windowY = Screen.height * 0.2f;
		float windowX = (Screen.width - windowWidth) / 2;
		
		int maximum = 0; // Sert a savoir si besoin de rajouter des stocks disponible si l'auberge est construite

		GUI.depth = 2;
        
		Rect window = new Rect(windowX, windowY, windowWidth, windowHeight);
		// _checkOutsideClick receives the current event and the window rectangle before anything
		// is drawn.
		_checkOutsideClick(Event.current, window);

    	GUI.skin = skin;

		// The item count defaults to the buy list and switches to the sell list on the sell tab.
		// Position wrapping and the arrows use it.
		int itemNumber = itemToBuyNames.Count;

		if (displayWindow)
		{

			// Inner area for the tab background, inset 11% from the left and 12% from the top of
			// the window.
			Rect elementZone = new Rect(window.x + window.width * 0.11f, window.y + window.height  * 0.12f, window.width * 0.79f, window.height * 0.75f);
			
			GUI.DrawTexture(window, background);

			if (_currentMenu == 0)
			{
				GUI.DrawTexture(elementZone, _tabBackLeft);
				GUI.Label(new Rect(windowX + windowWidth * 0.11f, windowY + windowHeight * 0.12f, windowWidth * 0.25f, windowHeight * 0.1f),LocalizationManager.Instance.GetString(LocalizationID.LANG_BUY), _TitleName);
				
				Rect sellTab = new Rect(windowX + windowWidth * 0.64f, windowY + windowHeight * 0.12f, windowWidth * 0.25f, windowHeight * 0.1f);
				GUI.Label(sellTab,LocalizationManager.Instance.GetString(LocalizationID.LANG_SELL), _TitleName);
			
				
				// Tab switching reacts to a MouseUp inside the label rectangle, since labels are
				// not buttons. Switching resets _navigationIndex so the new tab starts at its
				// first item.
				if(Event.current.type== EventType.MouseUp && sellTab.Contains(Event.current.mousePosition))
				{
					MenuManager.Instance.ClicButton();
					
					// During the intro tutorial at text 13, opening the sell tab clears the
					// tutorial's waiting flag.
					if (MenuManager.Instance.IsplayingIntroTuto && MenuManager.Instance.CurrentTuto != null)
					{
						if (MenuManager.Instance.CurrentTuto.textNumber == 13)
						{
							MenuManager.Instance.CurrentTuto.firstTutoActionWaiting = false;
						}
					}

					_currentMenu = 1;
					_navigationIndex = 0;
				}
				
				// While tutorial text 13 is shown, the tutorial arrow is placed below the sell tab
				// on every pass.
				if (MenuManager.Instance.IsplayingIntroTuto && MenuManager.Instance.CurrentTuto != null)
				{
					if (MenuManager.Instance.CurrentTuto.textNumber == 13)
					{
						MenuManager.Instance.CurrentTuto.arrowScreenPosition = ( new Vector2(sellTab.x, sellTab.y + sellTab.height*2));
					}
				}
        	}
			else
        	{
				itemNumber = itemToSellNames.Count;
				
				GUI.DrawTexture(elementZone, _tabBackRight);
				Rect buyTab = new Rect(windowX + windowWidth * 0.11f, windowY + windowHeight * 0.12f, windowWidth * 0.25f, windowHeight * 0.1f);
				GUI.Label(buyTab,LocalizationManager.Instance.GetString(LocalizationID.LANG_BUY), _TitleName);
				
				if(Event.current.type== EventType.MouseUp && buyTab.Contains(Event.current.mousePosition))
				{
					MenuManager.Instance.ClicButton();
					_currentMenu = 0;
					_navigationIndex = 0;
				}
				
				GUI.Label(new Rect(windowX + windowWidth * 0.64f, windowY + windowHeight * 0.12f, windowWidth * 0.25f, windowHeight * 0.1f), LocalizationManager.Instance.GetString(LocalizationID.LANG_SELL), _TitleName);

			}

        	// After a non-building sale outside the first menu, the shop closes and tutorial
        	// message 13 is shown, until its display count reaches its maximum. The check waits
        	// for an event other than MouseDown.
        	if (!MenuManager.Instance.FirstMenu && soldProduct)
			{
				if (Event.current.type != EventType.MouseDown)
				{
					if (GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[13] < GameManager.Instance.CurrentPlayer.DidacticielMessagesMaxDisplay[13])
					{
						soldProduct = false;
						GameManager.Instance.CurrentPlayer.BottomBar.CloseCurrentMenu();
						GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[13] ++;
						MenuManager.Instance.OpenTutorialWindow(LocalizationManager.Instance.GetString(Datas.DidacticielMessage[13]),0 , false,2 , false, true, true);
					}
				}
			}
		
			// Draws two item cards side by side: the left card shows _navigationIndex and the
			// right card the position after it.
			for (var i = 0; i < 2; i++)
			{
				var elementWidth = windowWidth * 0.358f;
				var elementHeight = windowHeight * 0.650f;

				// Each card is 35.8% of the window width. The second card is shifted right by 113%
				// of a card width, so the pair sits close to centre with a gap between the cards.
				var rowElement = new Rect(new Rect(Screen.width / 2 - elementWidth * 105 / 100 + i * elementWidth * 113 / 100, windowY + elementHeight *  0.35f, elementWidth, elementHeight * 1.2f));

				// At tutorial texts 14 and 15, the arrow points at the bottom centre of the left
				// card.
				if (MenuManager.Instance.IsplayingIntroTuto && MenuManager.Instance.CurrentTuto != null)
				{
					if (i == 0)
					{
						if (MenuManager.Instance.CurrentTuto.textNumber == 14 || MenuManager.Instance.CurrentTuto.textNumber == 15)
						{
							MenuManager.Instance.CurrentTuto.arrowScreenPosition = (new Vector2(rowElement.x + rowElement.width / 2, rowElement.y + rowElement.height));
						}
					}
				}

				GUI.BeginGroup(rowElement);
				{
					int itemIndex = _navigationIndex + i ;
					
					// Positions past the end wrap to the start. Example: with 5 items and
					// _navigationIndex 4, the right card gets 5, which becomes |5 - 5| = 0.
					if (itemNumber > 1)
					{
						if ( itemIndex > itemNumber - 1)
						{
							itemIndex = Mathf.Abs(itemNumber - itemIndex);
						}
						else if ( itemIndex < 0)
						{
							itemIndex = itemNumber - itemIndex;
						}
					}
					
			    	if (_currentMenu == 0)
					{
						int itemPrice;
						string itemName;
						Color labelColor;

						// The price decides both the label colour and which buy buttons are
						// active.
						itemPrice = BuyPrice(itemIndex);
						itemName = LocalizationManager.Instance.GetString(itemToBuyNames[itemIndex]);

						GUI.Label(new Rect(0, 0, elementWidth, elementHeight * 0.2f),itemName , _Titles);
					
						GUI.DrawTexture(new Rect(elementWidth * 0.1f, elementHeight * 0.15f, elementWidth * 0.4f, elementWidth* 0.4f), itemToBuyIcons[itemIndex]);
						GUI.DrawTexture(new Rect(elementWidth * 0.1f, elementHeight * 0.55f, elementWidth * 0.8f, elementHeight * 0.4f), _itemDescriptionBox);
						GUI.Label(new Rect(elementWidth * 0.1f, elementHeight * 0.55f, elementWidth * 0.78f, elementHeight * 0.25f), LocalizationManager.Instance.GetString(itemToBuyDesc[itemIndex]), _Description);

						// An unaffordable price is drawn in red and only while timerText is under
						// 1, so it blinks on Update's 2-second cycle. The label colour is saved
						// and restored because the skin style is shared with every other label.
						if (GameManager.Instance.CurrentPlayer.currentMoney < itemPrice)
						{
							labelColor = skin.label.normal.textColor;
							skin.label.normal.textColor = Color.red;
							if (timerText < 1)
							{
								GUI.Label(new Rect(elementWidth * 0.48f, elementHeight * 0.3f, elementWidth * 0.4f, elementHeight * 0.15f),itemPrice.ToString());
							}
							skin.label.normal.textColor = labelColor;
						}
						else
						{
							GUI.Label(new Rect(elementWidth * 0.48f, elementHeight * 0.3f, elementWidth * 0.4f, elementHeight * 0.15f),itemPrice.ToString());
						}

						GUI.DrawTexture(new Rect(elementWidth * 0.8f, elementHeight * 0.28f, elementHeight * 0.13f, elementHeight * 0.15f), _ingameAssets.IconMoneyBag);

						// achat des batiments
						if (itemIndex > Datas.MedicNames.Count + Datas.FoodNames.Count + _numberFoodBonus + _numberMedecineBonus - 1)
						{
							// Buildings are the positions after all food, medicine and active
							// bonus entries. They are bought one at a time and only when
							// affordable.
							if (GameManager.Instance.CurrentPlayer.currentMoney >= itemPrice)
							{
								// Buying is allowed at XP levels up to levelMaxDemo, or at any
								// level when IsDemo is false; otherwise an inactive label is drawn
								// instead of the button.
								if (GameManager.Instance.CurrentPlayer.currentXPLevel <= GameManager.Instance.levelMaxDemo || (GameManager.Instance.CurrentPlayer.currentXPLevel > GameManager.Instance.levelMaxDemo && !GameManager.Instance.IsDemo))

								{

									if(GUI.Button(new Rect( elementWidth * 0.15f, elementHeight   * 0.9f, elementWidth * 0.7f, windowHeight * 0.1f), LocalizationManager.Instance.GetString(LocalizationID.LANG_BUY), _HayLongButton))
									{
										MenuManager.Instance.ClicButton();
										GameManager.Instance.CurrentPlayer.ChangeMoney(-itemPrice);
										MenuManager.Instance.BuySound();
										int buildingIndex;
										// The building's catalogue index is looked up by name
										// before the three RemoveAt calls drop its entry.
										buildingIndex = (Datas.BuildingNames.FindIndex(delegate(LocalizationID b) { return b == itemToBuyNames[itemIndex]; }));
										itemToBuyNames.RemoveAt(itemIndex);
										itemToBuyIcons.RemoveAt(itemIndex);
										itemToBuyDesc.RemoveAt(itemIndex);
										
										GameManager.Instance.CurrentPlayer.AddXP(25);

										// AddBuilding takes the catalogue index, not the list
										// position. The camera then focuses on that building's
										// stored position.
										GameManager.Instance.CurrentPlayer.Inventory.AddBuilding(buildingIndex, true);
										Camera.main.GetComponent<CameraController>().forceFocusEvenPause = true;
										Camera.main.GetComponent<CameraController>().Focus(GameManager.Instance.CurrentPlayer.Inventory.BuildingsPosition[buildingIndex]);
	
										// Outside the first menu, and until message 12 reaches its
										// display maximum, buying a building closes the shop and
										// shows that message. It is prefixed with one of the first
										// two special expressions, because integer Random.Range
										// excludes its upper bound.
										if (!MenuManager.Instance.FirstMenu && GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[12] < GameManager.Instance.CurrentPlayer.DidacticielMessagesMaxDisplay[12])
										{
											GameManager.Instance.CurrentPlayer.BottomBar.CloseCurrentMenu();	
											GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[12] ++;
											MenuManager.Instance.OpenTutorialWindow(LocalizationManager.Instance.GetString(Datas.SpecialExpressionMessage[UnityEngine.Random.Range(0, 2)]) + " " + LocalizationManager.Instance.GetString(Datas.DidacticielMessage[12]),0 , false,1 , false, true, true);
										}

										// previousIndex keeps the value from before the
										// post-decrement. Start rebuilds the lists and may move
										// _navigationIndex through the focus fields, then the
										// saved value is put back. The group is ended before
										// returning so BeginGroup and EndGroup stay paired.
										int previousIndex = _navigationIndex--;
										if (previousIndex < 0)
											previousIndex = 0;
										Start();
										_navigationIndex = previousIndex;
										GUI.EndGroup();
										return;
									}
									
								}
								else
								{
									GUI.Label(new Rect( elementWidth * 0.15f, elementHeight   * 0.9f, elementWidth * 0.7f, windowHeight * 0.1f), LocalizationManager.Instance.GetString(LocalizationID.LANG_BUY), _HayLongButtonInactive);
								}

							}
							else
							{
									GUI.Label(new Rect( elementWidth * 0.15f, elementHeight   * 0.9f, elementWidth * 0.7f, windowHeight * 0.1f), LocalizationManager.Instance.GetString(LocalizationID.LANG_BUY), _HayLongButtonInactive);
							}
						}
						// achat des consommables
						else								
						{
							// Consumables have a "1" and a "10" button, and each is enabled only
							// if the player can pay for that quantity.
							if (GameManager.Instance.CurrentPlayer.currentMoney >= itemPrice)
							{
								if (GameManager.Instance.CurrentPlayer.currentXPLevel <= GameManager.Instance.levelMaxDemo || (GameManager.Instance.CurrentPlayer.currentXPLevel > GameManager.Instance.levelMaxDemo && !GameManager.Instance.IsDemo || (itemIndex < Datas.FoodDesc.Count + _numberFoodBonus + Datas.MedicDesc.Count +_numberMedecineBonus) ))
								{
									if(GUI.Button(new Rect( elementWidth * 0.15f, elementHeight   * 0.9f, elementWidth * 0.3f, windowHeight * 0.1f), "1", _HayLongButton))
									{
										MenuManager.Instance.ClicButton();
										
										// Owning the Hangar doubles the stock limit. Example: a
										// maxItemNumber of 50 becomes 100 with a Hangar.
										if (GameManager.Instance.CurrentPlayer.Inventory.Buildings[(int)Datas.Buildings.Hangar] != null)
										{
											maximum = GameManager.Instance.CurrentPlayer.maxItemNumber* 2;
										}
										else 
										{
											maximum = GameManager.Instance.CurrentPlayer.maxItemNumber;
										}
										// If buying would go over the limit, the window is hidden
										// and a dialog shows the limit. The dialog's answer goes
										// to GameManager.onConfirmation, and the window reappears
										// when Start next runs.
										if ((itemIndex < Datas.FoodDesc.Count + _numberFoodBonus + Datas.MedicDesc.Count +_numberMedecineBonus ) && GameManager.Instance.CurrentPlayer.Inventory.TotalIntemNumber() + 1 > (maximum))
										{
											displayWindow = false;
											MessageWindow message = MenuManager.Instance.OpenDialog(String.Format (LocalizationManager.Instance.GetString(LocalizationID.LANG_DIDACTICIAL_STOCK_LIMIT), maximum),false, false, true);
											message.YesNoButtonClicked += GameManager.Instance.onConfirmation;
										}
										else
										{
												GameManager.Instance.CurrentPlayer.ChangeMoney(-itemPrice);
												MenuManager.Instance.BuySound();
												
												// The position is mapped back to an inventory slot.
												// Foods index Consumables directly. Medicines
												// subtract the food bonus entries in front of them,
												// because Consumables holds foods then medicines.
												// Bonuses are found by name in
												// ConsumablesBonusNames. Example: with 4 foods and 2
												// food bonuses, position 6 is the first medicine,
												// Consumables slot 4.
												if (itemIndex < Datas.FoodDesc.Count)
												{
													GameManager.Instance.CurrentPlayer.Inventory.Consumables[itemIndex]++;
												}
												else if (itemIndex < Datas.FoodDesc.Count + _numberFoodBonus)
												{
													GameManager.Instance.CurrentPlayer.Inventory.ConsumablesBonus[Datas.ConsumablesBonusNames.FindIndex(delegate(LocalizationID b) { return b == itemToBuyNames[itemIndex]; })]++;
												}
												else if (itemIndex < Datas.FoodDesc.Count + _numberFoodBonus + Datas.MedicDesc.Count)
												{
													GameManager.Instance.CurrentPlayer.Inventory.Consumables[itemIndex - _numberFoodBonus]++;
													
												}
												else if (itemIndex < Datas.FoodDesc.Count + _numberFoodBonus + Datas.MedicDesc.Count + _numberMedecineBonus)
												{
													GameManager.Instance.CurrentPlayer.Inventory.ConsumablesBonus[Datas.ConsumablesBonusNames.FindIndex(delegate(LocalizationID b) { return b == itemToBuyNames[itemIndex]; })]++;
												}
												
												int previousIndex = _navigationIndex--;
												if (previousIndex < 0)
													previousIndex = 0;
												Start();
												_navigationIndex = previousIndex;
												GUI.EndGroup();
												return;
										}
									}
								}
								else
								{
									GUI.Label(new Rect( elementWidth * 0.15f, elementHeight   * 0.9f, elementWidth * 0.3f, windowHeight * 0.1f), "1", _HayLongButtonInactive);
								}
							}
							else
							{
								GUI.Label(new Rect( elementWidth * 0.15f, elementHeight   * 0.9f, elementWidth * 0.3f, windowHeight * 0.1f), "1", _HayLongButtonInactive);
							}
								
							// The "10" button needs ten times the unit price.
							if (GameManager.Instance.CurrentPlayer.currentMoney >= (10 * itemPrice))
							{
								if (GameManager.Instance.CurrentPlayer.currentXPLevel <= GameManager.Instance.levelMaxDemo || (GameManager.Instance.CurrentPlayer.currentXPLevel > GameManager.Instance.levelMaxDemo && !GameManager.Instance.IsDemo || (itemIndex < Datas.FoodDesc.Count + _numberFoodBonus + Datas.MedicDesc.Count +_numberMedecineBonus) ))
								{
									if(GUI.Button(new Rect( elementWidth * 0.55f, elementHeight  * 0.9f, elementWidth * 0.3f, windowHeight * 0.1f), "10", _HayLongButton))
									{
										MenuManager.Instance.ClicButton();
										
										if (GameManager.Instance.CurrentPlayer.Inventory.Buildings[(int)Datas.Buildings.Hangar] != null)
										{
											maximum = GameManager.Instance.CurrentPlayer.maxItemNumber* 2;
										}
										else 
										{
											maximum = GameManager.Instance.CurrentPlayer.maxItemNumber;
										}
										// Ten more items are checked against the limit. Example: a
										// limit of 100 with 95 items held gives 105, so the dialog
										// opens instead.
										if ((GameManager.Instance.CurrentPlayer.Inventory.TotalIntemNumber() + 10) > (maximum) )
										{
											displayWindow = false;
											
											MessageWindow message  = MenuManager.Instance.OpenDialog(String.Format(LocalizationManager.Instance.GetString(LocalizationID.LANG_DIDACTICIAL_STOCK_LIMIT), maximum), false, false, true);
											message.YesNoButtonClicked += GameManager.Instance.onConfirmation;
											
										}
										else
										{
											GameManager.Instance.CurrentPlayer.ChangeMoney(-10 * itemPrice);
											MenuManager.Instance.BuySound();
											
											if (itemIndex < Datas.FoodDesc.Count)
											{
												GameManager.Instance.CurrentPlayer.Inventory.Consumables[itemIndex] += 10;
												// At tutorial text 15, buying ten of a plain food
												// ends that tutorial wait and closes the shop.
												if (MenuManager.Instance.IsplayingIntroTuto && MenuManager.Instance.CurrentTuto != null)
												{
													if (MenuManager.Instance.CurrentTuto.textNumber == 15)
													{
														MenuManager.Instance.CurrentTuto.firstTutoActionWaiting = false;
														GameManager.Instance.CurrentPlayer.BottomBar.CloseCurrentMenu();
													}
												}
											}
											else if (itemIndex < Datas.FoodDesc.Count + _numberFoodBonus)
                                            {
												GameManager.Instance.CurrentPlayer.Inventory.ConsumablesBonus[Datas.ConsumablesBonusNames.FindIndex(delegate(LocalizationID b) { return b == itemToBuyNames[itemIndex]; })] += 10;
                                            }
											else if (itemIndex < Datas.FoodDesc.Count + _numberFoodBonus + Datas.MedicDesc.Count)
											{
												GameManager.Instance.CurrentPlayer.Inventory.Consumables[itemIndex - _numberFoodBonus] += 10;
										  		
											}
											else if (itemIndex < Datas.FoodDesc.Count + _numberFoodBonus + Datas.MedicDesc.Count + _numberMedecineBonus)
											{
												GameManager.Instance.CurrentPlayer.Inventory.ConsumablesBonus[Datas.ConsumablesBonusNames.FindIndex(delegate(LocalizationID b) { return b == itemToBuyNames[itemIndex]; })] += 10;
											}
											
											int previousIndex = _navigationIndex--;
											if (previousIndex < 0)
												previousIndex = 0;
											Start();
											_navigationIndex = previousIndex;
											GUI.EndGroup();
											return;
										}
									}
								}
								else
								{
									GUI.Label(new Rect( elementWidth * 0.55f, elementHeight * 0.9f, elementWidth * 0.3f, windowHeight * 0.1f), "10", _HayLongButtonInactive);
								}
							}
							else
							{
								GUI.Label(new Rect( elementWidth * 0.55f, elementHeight * 0.9f, elementWidth * 0.3f, windowHeight * 0.1f), "10", _HayLongButtonInactive);
							}
						}
						
						
					}
					
					else if (itemIndex < itemToSellNames.Count)
					{
						// SellPrice also stores the item's catalogue index in _numberActualSell.
						int itemPrice = SellPrice(itemIndex);
						if (itemIndex < itemToSellNames.Count)
						{
							GUI.Label(new Rect(0, 0, elementWidth, elementHeight * 0.2f),LocalizationManager.Instance.GetString(itemToSellNames[itemIndex]), _Titles);
						
							GUI.DrawTexture(new Rect(elementWidth * 0.1f, elementHeight  * 0.15f, elementWidth * 0.4f, elementWidth* 0.4f), itemToSellIcons[itemIndex]);
							GUI.DrawTexture(new Rect(elementWidth * 0.1f, elementHeight * 0.55f, elementWidth * 0.8f, elementHeight * 0.4f), _itemDescriptionBox);
							GUI.Label(new Rect(elementWidth * 0.1f, elementHeight * 0.55f, elementWidth * 0.8f, elementHeight * 0.25f), LocalizationManager.Instance.GetString(itemToSellDesc[itemIndex]),  _Description);
							
							GUI.Label(new Rect(elementWidth * 0.5f, elementHeight * 0.3f, elementWidth * 0.4f, elementHeight * 0.15f), itemPrice.ToString());
							
							
							// Goods show the quantity held, found by name in the matching
							// inventory list. Buildings show no quantity.
							if (itemIndex < _nbProductsTotalSell)
							{
								string nbItem = string.Empty;
								
								if(itemIndex < _numberProductionSell)
								{
									nbItem = GameManager.Instance.CurrentPlayer.Inventory.Production[Datas.ProductionNames.FindIndex(delegate(LocalizationID b) { return b.Equals(itemToSellNames[itemIndex]); })].ToString();
								}
								else if(itemIndex < _numberProductionSell + _numberFoodSell + _numberMedicineSell)
								{
									nbItem = GameManager.Instance.CurrentPlayer.Inventory.Consumables[Datas.FoodMedicNames.FindIndex(delegate(LocalizationID b) { return b.Equals(itemToSellNames[itemIndex]); })].ToString();
								}
								else
								{
									nbItem = GameManager.Instance.CurrentPlayer.Inventory.ConsumablesBonus[Datas.ConsumablesBonusNames.FindIndex(delegate(LocalizationID b) { return b.Equals(itemToSellNames[itemIndex]); })].ToString();
								}

								GUI.Label(new Rect(elementWidth * 0.1f, elementHeight * 0.77f, elementWidth * 0.8f, elementHeight * 0.2f), "x"+nbItem);
			
							}

							GUI.DrawTexture(new Rect(elementWidth * 0.8f, elementHeight * 0.28f, elementHeight * 0.13f, elementHeight * 0.15f), _ingameAssets.IconMoneyBag);
							
							// Goods sell buttons are active only while stock remains. "Sell all"
							// sells the whole stack at the unit price.
							if (ProductToSell(itemIndex) && itemIndex < _nbProductsTotalSell)
							{
								if (GameManager.Instance.CurrentPlayer.currentXPLevel <= GameManager.Instance.levelMaxDemo || (GameManager.Instance.CurrentPlayer.currentXPLevel > GameManager.Instance.levelMaxDemo && !GameManager.Instance.IsDemo))
								{
									Rect openHangarSell = new Rect(elementWidth * 0.15f, elementHeight * 0.9f, elementWidth * 0.3f, windowHeight * 0.1f);
									if(GUI.Button(openHangarSell, "1", _HayLongButton))
									{
										SellItem(itemIndex, false);
									}
								
							
									Rect openHangarSellAll = new Rect(elementWidth * 0.55f, elementHeight * 0.9f, elementWidth * 0.3f, windowHeight * 0.1f);
									if(GUI.Button(openHangarSellAll, LocalizationManager.Instance.GetString(LocalizationID.LANG_SELL_ALL), _HayLongButton))
									{												
										SellItem(itemIndex, true);
									}
								}
								else
								{
									GUI.Label(new Rect(elementWidth * 0.15f, elementHeight  * 0.9f, elementWidth * 0.3f, windowHeight * 0.1f), "1", _HayLongButtonInactive);
									GUI.Label(new Rect(elementWidth * 0.55f, elementHeight  * 0.9f, elementWidth * 0.3f, windowHeight * 0.1f), LocalizationManager.Instance.GetString(LocalizationID.LANG_SELL_ALL), _HayLongButtonInactive);
								}

							}
							else
							{
								// Buildings (positions from _nbProductsTotalSell on) get one wide
								// sell button, which opens a confirmation dialog instead of
								// selling at once.
								if (itemIndex < _nbProductsTotalSell)
								{
									GUI.Label(new Rect(elementWidth * 0.15f, elementHeight  * 0.9f, elementWidth * 0.3f, windowHeight * 0.1f), "1", _HayLongButtonInactive);
									GUI.Label(new Rect(elementWidth * 0.55f, elementHeight  * 0.9f, elementWidth * 0.3f, windowHeight * 0.1f), LocalizationManager.Instance.GetString(LocalizationID.LANG_SELL_ALL), _HayLongButtonInactive);
								}
								else
								{
									Rect openHangarSold = new Rect(elementWidth * 0.15f, elementHeight  * 0.9f, elementWidth * 0.7f, windowHeight * 0.1f);
									
									if (GameManager.Instance.CurrentPlayer.Inventory.Buildings[Datas.BuildingNames.FindIndex(delegate(LocalizationID b) { return b == itemToSellNames[itemIndex]; })] != null
									    && (GameManager.Instance.CurrentPlayer.currentXPLevel <= GameManager.Instance.levelMaxDemo || (GameManager.Instance.CurrentPlayer.currentXPLevel > GameManager.Instance.levelMaxDemo && !GameManager.Instance.IsDemo)))
									{
										if(GUI.Button(openHangarSold, LocalizationManager.Instance.GetString(LocalizationID.LANG_SELL), _HayLongButton))
										{
											// The position is stored because the sale happens
											// later, in onConfirmation.
											_itemToSell = itemIndex;

											// The first warning is chosen when the player holds
											// more animals of this building's type than the limit
											// without that building, provided the limit is not -1.
											// It is also chosen when this is building 0 and the
											// total animal count exceeds MaxAnimalWithoutThrough.
											// Otherwise the second warning text is used. Both
											// dialogs route to onConfirmation.
											if(GameManager.Instance.CurrentPlayer.MaxAnimalWithoutBuilduing[(int)AnimalTypeForBuilding(itemIndex)] != -1 && AnimalManager.Instance.animals.FindAll(b => b.type == AnimalTypeForBuilding (itemIndex)).Count > (GameManager.Instance.CurrentPlayer.MaxAnimalWithoutBuilduing[(int)AnimalTypeForBuilding(itemIndex)]) || (Datas.BuildingNames.FindIndex(delegate(LocalizationID b) { return b == itemToSellNames[itemIndex]; }) == 0 && AnimalManager.Instance.animals.Count > GameManager.Instance.CurrentPlayer.MaxAnimalWithoutThrough))
	                       					{
												MessageWindow message = MenuManager.Instance.OpenDialog(LocalizationManager.Instance.GetString(LocalizationID.LANG_SELL_BUILDINGS_WARNING), false,true, true);
												message.YesNoButtonClicked += onConfirmation;
	                       					}
	                       					else
	                       					{
												MessageWindow message = MenuManager.Instance.OpenDialog(LocalizationManager.Instance.GetString(LocalizationID.LANG_SELL_BUILDINGS_WARNING2),false,true, true);
												message.YesNoButtonClicked += onConfirmation;
	                       					}
										}
									}
									else
									{
										GUI.Label(openHangarSold, LocalizationManager.Instance.GetString(LocalizationID.LANG_SELL), _HayLongButtonInactive);
									}

								}	
							}
						}
					}
				}
				GUI.EndGroup();
			}

			// Boutons de navigations
			if(itemNumber > 2)
			{
				// The arrows appear only with more than two items and wrap around: left from 0
				// goes to the last item, and right from the last item goes to 0.
				if (GUI.Button(new Rect(Screen.width / 2 - windowWidth * 0.45f, windowY + windowHeight / 2, windowHeight * 0.1f, windowHeight * 0.1f) , string.Empty, skin.GetStyle("LeftArrow")))
				{
					MenuManager.Instance.ClicButton();
					if(_navigationIndex > 0)
					{
						_navigationIndex--;
					}
					else if (_navigationIndex == 0)
					{
						_navigationIndex = itemNumber - 1;
					}
				}
				
				if (GUI.Button(new Rect(Screen.width / 2 + windowWidth * 0.39f, windowY + windowHeight / 2, windowHeight * 0.1f, windowHeight * 0.1f), string.Empty, skin.GetStyle("RightArrow")))
				{
					MenuManager.Instance.ClicButton();
					if(_navigationIndex < itemNumber - 1)
					{
						_navigationIndex++;
					}
					else if (_navigationIndex == itemNumber - 1)
					{
						_navigationIndex = 0;
					}
				} 
			}

			// Shop icon centred on the window's top edge, sized at 20% of the window height.
			var iconSize = windowHeight * 0.2f;
			GUI.DrawTexture(new Rect(Screen.width / 2 - iconSize / 2, windowY, iconSize, iconSize), _ingameAssets.ShopTexture);

			// The close button is 11% of screen height, centred horizontally and overlapping the
			// window's bottom edge by three quarters of its height.
			var backButtonHeight = Screen.height * 11/100;
			
			var backButtonRect = new Rect ( Screen.width / 2 - backButtonHeight / 2, windowY + windowHeight - backButtonHeight * 3/4, backButtonHeight, backButtonHeight);
			
			if (GUI.Button(backButtonRect, string.Empty, _HayButton))
			{
				MenuManager.Instance.ClicButton();	
				GameManager.Instance.CurrentPlayer.BottomBar.CloseCurrentMenu();
			}

			// The cross is drawn after the button so it sits on top of it.
			GUI.DrawTexture(backButtonRect, GameManager.Instance.CommonAssets.CrossIcon);

		}
	}

	/// <summary>
	/// Sells the item at sell list position item, but only if ProductToSell reports stock. Goods
	/// pay SellPrice per unit, and buildings pay half the season building price. When a stack
	/// reaches zero or a building is sold, Start rebuilds the lists and the sell tab stays open.
	/// </summary>
	private void SellItem(int item, bool sellAll)
	{
		if (ProductToSell(item))
		{
			bool reinitIndex = false;
			// This call also sets _numberActualSell, which is read just below as the inventory
			// slot.
			int itemPrice = SellPrice(item);

			if (item < _nbProductsTotalSell)
			{
				int index = _numberActualSell;
				soldProduct = true;
				
				// Sell all empties the slot and pays count times unit price. Example: 12 units at
				// 15 each pays 180.
				if(sellAll)
				{
					reinitIndex = true;
					int nbItem = 0;
					
					if(item < _numberProductionSell)
					{
						nbItem = GameManager.Instance.CurrentPlayer.Inventory.Production[index];
						GameManager.Instance.CurrentPlayer.Inventory.Production[index] = 0;
						
						if (MenuManager.Instance.IsplayingIntroTuto && MenuManager.Instance.CurrentTuto != null)
						{
							if (MenuManager.Instance.CurrentTuto.textNumber == 14)
							{
								MenuManager.Instance.CurrentTuto.firstTutoActionWaiting = false;
								GameManager.Instance.CurrentPlayer.BottomBar.CloseCurrentMenu();
							}
						}
					}
					else if(item < _numberProductionSell + _numberFoodSell + _numberMedicineSell)
					{
						nbItem = GameManager.Instance.CurrentPlayer.Inventory.Consumables[index];
						GameManager.Instance.CurrentPlayer.Inventory.Consumables[index] = 0;
					}
					else
					{
						nbItem = GameManager.Instance.CurrentPlayer.Inventory.ConsumablesBonus[index];
						GameManager.Instance.CurrentPlayer.Inventory.ConsumablesBonus[index] = 0;
					}
					GameManager.Instance.CurrentPlayer.ChangeMoney(nbItem*itemPrice);
					
				}
				else
				{
					// A single sale removes one unit; a stack reaching zero triggers the rebuild.
					if(item < _numberProductionSell)
					{
						GameManager.Instance.CurrentPlayer.Inventory.Production[index]--;
						
						if(GameManager.Instance.CurrentPlayer.Inventory.Production[index] == 0)
						{
							reinitIndex = true;
						}
						
						if (MenuManager.Instance.IsplayingIntroTuto && MenuManager.Instance.CurrentTuto != null)
						{
							if (MenuManager.Instance.CurrentTuto.textNumber == 14)
							{
								MenuManager.Instance.CurrentTuto.firstTutoActionWaiting = false;
								GameManager.Instance.CurrentPlayer.BottomBar.CloseCurrentMenu();
							}
						}
					}
					else if(item < _numberProductionSell + _numberFoodSell + _numberMedicineSell)
					{
						GameManager.Instance.CurrentPlayer.Inventory.Consumables[index]--;
						
						if (GameManager.Instance.CurrentPlayer.Inventory.Consumables[index] == 0)
						{
							reinitIndex = true;
						}
					}
					else
					{
						GameManager.Instance.CurrentPlayer.Inventory.ConsumablesBonus[index]--;
						
						if (GameManager.Instance.CurrentPlayer.Inventory.ConsumablesBonus[index] == 0)
						{
							reinitIndex = true;
						}
					}
					GameManager.Instance.CurrentPlayer.ChangeMoney(itemPrice);
				}
			}
			else
			{
				// POUR QUE LE JOUEUR NE VENDE PAS SON HANGAR S'IL A BEAUCOUP D'OBJETS
				if (Datas.BuildingNames.FindIndex(delegate(LocalizationID b) { return b.Equals (itemToSellNames[item]); }) == (int)Datas.Buildings.Hangar && GameManager.Instance.CurrentPlayer.Inventory.TotalIntemNumber() > GameManager.Instance.CurrentPlayer.maxItemNumber )
				{
					// The Hangar can't be sold while the player holds more items than the base
					// limit, since only owning it doubles the limit. Instead, the shop closes and
					// a message window opens.
					GameManager.Instance.CurrentPlayer.BottomBar.CloseCurrentMenu();
					MenuManager.Instance.OpenTutorialWindow(LocalizationManager.Instance.GetString(LocalizationID.LANG_ALL_CANT_SELL_HANGAR),0 , false, 2, false, true, true);
				}
				else
				{
					// Building resale pays half the current season price with integer division, so
					// a price of 301 pays 150.
					if (GameManager.Instance.CurrentPlayer.CurrentSeason == Datas.Seasons.Dry)
					{
						itemPrice = GameManager.Instance.CurrentPlayer.BuildingPricesDry[Datas.BuildingNames.FindIndex(delegate(LocalizationID b) { return b.Equals (itemToSellNames[item]); })] / 2;
					}
					else
					{												
						itemPrice = GameManager.Instance.CurrentPlayer.BuildingPricesWet[Datas.BuildingNames.FindIndex(delegate(LocalizationID b) { return b.Equals (itemToSellNames[item]); })] / 2;
					}
					// RemoveBuilding takes the catalogue index found by name.
					GameManager.Instance.CurrentPlayer.Inventory.RemoveBuilding(Datas.BuildingNames.FindIndex(delegate(LocalizationID b) { return b.Equals (itemToSellNames[item]); }));
					GameManager.Instance.CurrentPlayer.ChangeMoney(itemPrice);
								
					reinitIndex = true;
				}
			}
			MenuManager.Instance.BuySound();
			
			if (reinitIndex)
			{
				// The pre-decrement saves one less than the current position, floored at 0, so the
				// view steps back after the entry vanishes. _currentMenu is set to 1 after Start,
				// because Start resets it to 0.
				int previousIndex = --_navigationIndex;
				if (previousIndex < 0)
					previousIndex = 0;
				Start();
				_navigationIndex = previousIndex;
				_currentMenu = 1;
			}
		}
	}
	
	
	/// <summary>
	/// Dialog callback for building sales. A yes answer sells the stored position once, and the
	/// stored position is reset to 0 either way.
	/// </summary>
	private void onConfirmation(bool answer, string text)
	{
		if (answer)
		{
			SellItem(_itemToSell, false);
		}
		_itemToSell = 0;
	}
	
	// permet de connaitre le type d'animal du batiment pour savoir si l'auberge peut se détruire ou non. 
	private Animal.Type AnimalTypeForBuilding (int itemNumber)
	{
		
		// Maps building catalogue indices 2 to 9 to an animal type, using a name lookup of the
		// sell entry. Any other index gives Dog.
		if (Datas.BuildingNames.FindIndex(delegate(LocalizationID b) { return b == itemToSellNames[itemNumber]; }) == 2)
		{
			return Animal.Type.Compso;
		}
		else if (Datas.BuildingNames.FindIndex(delegate(LocalizationID b) { return b == itemToSellNames[itemNumber]; }) == 3)
		{
			return Animal.Type.Pterano;
		}
		else if (Datas.BuildingNames.FindIndex(delegate(LocalizationID b) { return b == itemToSellNames[itemNumber]; }) == 4)
		{
			return Animal.Type.Parasauro;
		}
		else if (Datas.BuildingNames.FindIndex(delegate(LocalizationID b) { return b == itemToSellNames[itemNumber]; }) == 5)
		{
			return Animal.Type.Velo;
		}
		else if (Datas.BuildingNames.FindIndex(delegate(LocalizationID b) { return b == itemToSellNames[itemNumber]; }) == 6)
		{
			return Animal.Type.Stego;
		}
		else if (Datas.BuildingNames.FindIndex(delegate(LocalizationID b) { return b == itemToSellNames[itemNumber]; }) == 7)
		{
			return Animal.Type.Triceratops;
		}
		else if (Datas.BuildingNames.FindIndex(delegate(LocalizationID b) { return b == itemToSellNames[itemNumber]; }) == 8)
		{
			return Animal.Type.Plesio;
		}
		else if (Datas.BuildingNames.FindIndex(delegate(LocalizationID b) { return b == itemToSellNames[itemNumber]; }) == 9)
		{
			return Animal.Type.Trex;
		}
		else
		{
			return Animal.Type.Dog;
		}
		
	}
	
	/// <summary>
	/// Prices a buy list position using the same section order Start builds. Goods cost factor /
	/// 100 times the season base price, truncated to int, and any season other than Wet uses dry
	/// prices. Example: factor 150 and base 20 give 30. Buildings cost the plain season price.
	/// </summary>
	private int BuyPrice(int itemIndex)
	{
		int itemPrice = 0;
		if ( itemIndex < Datas.FoodDesc.Count)
		{
			if (GameManager.Instance.CurrentPlayer.CurrentSeason == Datas.Seasons.Dry)
			{
				itemPrice = (int)((GameManager.Instance.CurrentPlayer.ItemPricesFactors[itemIndex] / 100f) * GameManager.Instance.CurrentPlayer.ItemPricesDry[itemIndex]);
			}
			else if (GameManager.Instance.CurrentPlayer.CurrentSeason == Datas.Seasons.Wet)
			{
				itemPrice = (int)((GameManager.Instance.CurrentPlayer.ItemPricesFactors[itemIndex] / 100f) * GameManager.Instance.CurrentPlayer.ItemPricesWet[itemIndex]);
			}
			else
			{
				itemPrice = (int)((GameManager.Instance.CurrentPlayer.ItemPricesFactors[itemIndex] / 100f) * GameManager.Instance.CurrentPlayer.ItemPricesDry[itemIndex]);
			}
		}
		else if (itemIndex < Datas.FoodDesc.Count + _numberFoodBonus)
		{
			// Bonus entries are found by name, because only active bonuses are listed and
			// positions skip inactive ones.
			int itemType = Datas.ConsumablesBonusNames.IndexOf(itemToBuyNames[itemIndex]);
			if (GameManager.Instance.CurrentPlayer.CurrentSeason == Datas.Seasons.Dry)
			{
				itemPrice = (int)((GameManager.Instance.CurrentPlayer.BonusItemPricesFactor[itemType] / 100f) * GameManager.Instance.CurrentPlayer.BonusItemPricesDry[itemType]);
			}
			else if (GameManager.Instance.CurrentPlayer.CurrentSeason == Datas.Seasons.Wet)
			{
				itemPrice = (int)((GameManager.Instance.CurrentPlayer.BonusItemPricesFactor[itemType] / 100f) * GameManager.Instance.CurrentPlayer.BonusItemPricesWet[itemType]);
			}
			else
			{
				itemPrice = (int)((GameManager.Instance.CurrentPlayer.BonusItemPricesFactor[itemType] / 100f) * GameManager.Instance.CurrentPlayer.BonusItemPricesDry[itemType]);
			}
		}
		else if (itemIndex < Datas.FoodDesc.Count + _numberFoodBonus + Datas.MedicNames.Count)
		{
			if (GameManager.Instance.CurrentPlayer.CurrentSeason == Datas.Seasons.Dry)
			{
				// Medicines share price tables with foods; subtracting the food bonus count turns
				// the position into that table index.
				itemPrice = (int)((GameManager.Instance.CurrentPlayer.ItemPricesFactors[itemIndex - _numberFoodBonus] / 100f) * GameManager.Instance.CurrentPlayer.ItemPricesDry[itemIndex -_numberFoodBonus]);
			}
			else if (GameManager.Instance.CurrentPlayer.CurrentSeason == Datas.Seasons.Wet)
			{
				itemPrice = (int)((GameManager.Instance.CurrentPlayer.ItemPricesFactors[itemIndex - _numberFoodBonus] / 100f) * GameManager.Instance.CurrentPlayer.ItemPricesWet[itemIndex - _numberFoodBonus]);
			}
			else
			{
				itemPrice = (int)((GameManager.Instance.CurrentPlayer.ItemPricesFactors[itemIndex - _numberFoodBonus] / 100f) * GameManager.Instance.CurrentPlayer.ItemPricesDry[itemIndex - _numberFoodBonus]);
			}
		}
		else if (itemIndex < Datas.FoodDesc.Count + _numberFoodBonus + Datas.MedicNames.Count + _numberMedecineBonus)
		{
			int itemType = Datas.ConsumablesBonusNames.IndexOf(itemToBuyNames[itemIndex]);
			if (GameManager.Instance.CurrentPlayer.CurrentSeason == Datas.Seasons.Dry)
			{
				itemPrice = (int)((GameManager.Instance.CurrentPlayer.BonusItemPricesFactor[itemType] / 100f) * GameManager.Instance.CurrentPlayer.BonusItemPricesDry[itemType]);
			}
			else if (GameManager.Instance.CurrentPlayer.CurrentSeason == Datas.Seasons.Wet)
			{
				itemPrice = (int)((GameManager.Instance.CurrentPlayer.BonusItemPricesFactor[itemType] / 100f) * GameManager.Instance.CurrentPlayer.BonusItemPricesWet[itemType]);
			}
			else
			{
				itemPrice = (int)((GameManager.Instance.CurrentPlayer.BonusItemPricesFactor[itemType] / 100f) * GameManager.Instance.CurrentPlayer.BonusItemPricesDry[itemType]);
			}
		}
		else
		{
			// Buildings are matched by name in the catalogue.
			int index = Datas.BuildingNames.IndexOf(itemToBuyNames[itemIndex]);
									
			if (GameManager.Instance.CurrentPlayer.CurrentSeason == Datas.Seasons.Dry)
			{
				itemPrice = GameManager.Instance.CurrentPlayer.BuildingPricesDry[index];
			}
			else
			{
				itemPrice = GameManager.Instance.CurrentPlayer.BuildingPricesWet[index];
			}
		}
		return itemPrice;
	}
	
	
	
	/// <summary>
	/// Prices a sell list position. For goods it also stores the catalogue index in
	/// _numberActualSell, which SellItem relies on. Productions sell at the factor-scaled price,
	/// consumables and bonuses at half of it, and buildings at half the season price. Example:
	/// factor 80 and base 50 give 40, halved to 20 for a food.
	/// </summary>
	private int SellPrice(int itemIndex)
	{
		int itemPrice = 0;
		
		if(itemIndex < _numberProductionSell)
		{
			int itemType = Datas.ProductionNames.FindIndex(delegate(LocalizationID b) { return b.Equals(itemToSellNames[itemIndex]); });
			_numberActualSell = itemType;
													
			if (GameManager.Instance.CurrentPlayer.CurrentSeason == Datas.Seasons.Dry)
			{
				itemPrice = (int)((GameManager.Instance.CurrentPlayer.ProductionPricesFactor[itemType] / 100f) * GameManager.Instance.CurrentPlayer.ProductionPricesDry[itemType]);
			}
			else if (GameManager.Instance.CurrentPlayer.CurrentSeason == Datas.Seasons.Wet)
			{												
				itemPrice = (int)((GameManager.Instance.CurrentPlayer.ProductionPricesFactor[itemType] / 100f) * GameManager.Instance.CurrentPlayer.ProductionPricesWet[itemType]);
			}
			else
			{
				itemPrice = (int)((GameManager.Instance.CurrentPlayer.ProductionPricesFactor[itemType] / 100f) * GameManager.Instance.CurrentPlayer.ProductionPricesDry[itemType]);
			}
		}
		else if(itemIndex < _numberProductionSell + _numberFoodSell + _numberMedicineSell)
		{
			// The index found in FoodMedicNames is used for both the Consumables slot and the item
			// price tables.
			int itemType = Datas.FoodMedicNames.FindIndex(delegate(LocalizationID b) { return b.Equals (itemToSellNames[itemIndex]); });
			_numberActualSell = itemType;
													
			if (GameManager.Instance.CurrentPlayer.CurrentSeason == Datas.Seasons.Dry)
			{
				itemPrice = (int)((GameManager.Instance.CurrentPlayer.ItemPricesFactors[itemType] / 100f) * GameManager.Instance.CurrentPlayer.ItemPricesDry[itemType]);
			}
			else if (GameManager.Instance.CurrentPlayer.CurrentSeason == Datas.Seasons.Wet)
			{												
				itemPrice = (int)((GameManager.Instance.CurrentPlayer.ItemPricesFactors[itemType] / 100f) * GameManager.Instance.CurrentPlayer.ItemPricesWet[itemType]);
			}
			else
			{
				itemPrice = (int)((GameManager.Instance.CurrentPlayer.ItemPricesFactors[itemType] / 100f) * GameManager.Instance.CurrentPlayer.ItemPricesDry[itemType]);
			}
			// Integer halving drops any remainder, so a scaled price of 15 sells for 7.
			itemPrice /= 2;
		}
		else if(itemIndex < _nbProductsTotalSell)
		{
			int itemType = Datas.ConsumablesBonusNames.FindIndex(delegate(LocalizationID b) { return b.Equals (itemToSellNames[itemIndex]); });
			_numberActualSell = itemType;
													
			if (GameManager.Instance.CurrentPlayer.CurrentSeason == Datas.Seasons.Dry)
			{
				itemPrice = (int)((GameManager.Instance.CurrentPlayer.BonusItemPricesFactor[itemType] / 100f) * GameManager.Instance.CurrentPlayer.BonusItemPricesDry[itemType]);
			}
			else if (GameManager.Instance.CurrentPlayer.CurrentSeason == Datas.Seasons.Wet)
			{												
				itemPrice = (int)((GameManager.Instance.CurrentPlayer.BonusItemPricesFactor[itemType] / 100f) * GameManager.Instance.CurrentPlayer.BonusItemPricesWet[itemType]);
			}
			else
			{
				itemPrice = (int)((GameManager.Instance.CurrentPlayer.BonusItemPricesFactor[itemType] / 100f) * GameManager.Instance.CurrentPlayer.BonusItemPricesDry[itemType]);
			}
			itemPrice /= 2;
		}
			
		else
		{
			
			if (GameManager.Instance.CurrentPlayer.CurrentSeason == Datas.Seasons.Dry)
			{
				// Building resale is half the season price, matching what SellItem pays.
				itemPrice = (GameManager.Instance.CurrentPlayer.BuildingPricesDry[Datas.BuildingNames.FindIndex(delegate(LocalizationID b) { return b == itemToSellNames[itemIndex]; })] / 2);
			}
			else
			{												
				itemPrice = (GameManager.Instance.CurrentPlayer.BuildingPricesWet[Datas.BuildingNames.FindIndex(delegate(LocalizationID b) { return b == itemToSellNames[itemIndex]; })] / 2);
			}
		}
		
		return itemPrice;
	}
	
	/// <summary>
	/// True when the position's backing stock exists: a positive production, consumable or bonus
	/// count, or, from _nbProductsTotalSell on, an owned building. Since &amp;&amp; binds tighter
	/// than ||, each clause pairs its range test with its own stock test.
	/// </summary>
	private bool ProductToSell(int item)
	{	
		// On vérifie s'il reste des produits de ce type dans l'inventaire
		if ((item < _numberProductionSell
		     && GameManager.Instance.CurrentPlayer.Inventory.Production[Datas.ProductionNames.FindIndex(delegate(LocalizationID b) { return b.Equals(itemToSellNames[item]); })] > 0)
			|| (item >= _nbProductsTotalSell && GameManager.Instance.CurrentPlayer.Inventory.Buildings[Datas.BuildingNames.FindIndex(delegate(LocalizationID b) { return b == itemToSellNames[item]; })] != null)
			|| (item >= _numberProductionSell && item < _numberProductionSell + _numberFoodSell + _numberMedicineSell)
			&& GameManager.Instance.CurrentPlayer.Inventory.Consumables[Datas.FoodMedicNames.FindIndex(delegate(LocalizationID b) { return b.Equals(itemToSellNames[item]); })] > 0
			|| (item >= _numberProductionSell + _numberFoodSell + _numberMedicineSell && item < _nbProductsTotalSell
			    && GameManager.Instance.CurrentPlayer.Inventory.ConsumablesBonus[Datas.ConsumablesBonusNames.FindIndex(delegate(LocalizationID b) { return b.Equals(itemToSellNames[item]); })] > 0))
		{
			return true;
		}
		return false;
	}
}
