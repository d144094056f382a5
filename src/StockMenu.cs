/*
 * Shows an in-game stock popup with three tabs (foods, medicines, production), each listing
 * inventory items three at a time with a name, description, icon and amount. Start builds per-tab
 * name, description and texture lists by appending the bonus consumables whose BonusActive flag is
 * set, and OnGUI gathers amounts each frame with the same checks, so one index addresses all of
 * them. OnGUI also switches tabs through the category labels and pages through items with
 * _navigationIndex. Update runs the timer that makes zero counts blink.
 */
using UnityEngine;
using System.Collections.Generic;

public class StockMenu : BaseMenuIngame
{
	Texture _itemDescriptionBox;
	Texture _tabBackRight;
	Texture _tabBackLeft;
	Texture _tabBackCenter;
	GUISkin skin { get { return _skin; } set { _skin = value; } }
	Texture background { get { return _backgroundTexture; } }
	
	/// <summary>
	/// Each list is the base entries from Datas followed by the active bonus entries, in the same
	/// order as the matching texture list and the amounts built in OnGUI.
	/// </summary>
	List<LocalizationID> FoodsNamesTotal = new List<LocalizationID>();	
	List<LocalizationID> FoodsDescTotal = new List<LocalizationID>();
	List<LocalizationID> MedicsNamesTotal = new List<LocalizationID>();
	List<LocalizationID> MedicsDescTotal = new List<LocalizationID>();
	
	List<Texture> FoodTextures = new List<Texture>();	
	List<Texture> MedicsTextures = new List<Texture>();
	List<Texture> ProductionsTextures = new List<Texture>();
	
	/// <summary>
	/// Index of the first visible item; the three columns show items _navigationIndex to
	/// _navigationIndex+2.
	/// </summary>
	int _navigationIndex;
	/// <summary>
	/// 0 selects foods, 1 selects medicines and any other value selects production.
	/// </summary>
	int _currentMenu;
	
	GUIStyle _Description;
	GUIStyle _Titles;
	GUIStyle _TitleName;

	GUIStyle _HayLongButton;
	GUIStyle _HayButton;
	GUIStyle _HayLongButtonInactive;
	GUIStyle _Buy;
	/// <summary>
	/// Counts up to just over 2 seconds and then wraps to 0; OnGUI shows the red count only while
	/// it is under 1, so the count blinks about one second on and one second off.
	/// </summary>
	float timerText;

	void Start()
	{
		Init();
		
		_itemDescriptionBox = _ingameAssets.IngameMenuItemDesc;
		_tabBackRight = _ingameAssets.IngameMenu3TabRightBackground;
		_tabBackLeft = _ingameAssets.IngameMenu3TabLeftBackground;
		_tabBackCenter = _ingameAssets.IngameMenu3TabCenterBackground;
		
		CommonAssets tAssets = GameManager.Instance.CommonAssets;
		
		skin = tAssets.CommonMenuSkin;
		
		_currentMenu = 0;
		
		
		FoodsNamesTotal.Clear();
		FoodsDescTotal.Clear();
		FoodTextures.Clear();
		
		MedicsNamesTotal.Clear();
		MedicsDescTotal.Clear();
		MedicsTextures.Clear();
		
		
		// The base food textures come first; bonus food textures are stored right after them, at
		// offset numberFoods.
		for(int i = 0; i < Datas.numberFoods;i++)
		{
			FoodTextures.Add(_ingameAssets.FoodTextures[i]);
		}
	
		FoodsNamesTotal = new List<LocalizationID>(Datas.FoodNames);
		
		// Bonus slots 0 to numberFoodsBonus-1 are food bonuses, and only active ones are appended.
		// For example, with numberFoods = 4 and only slot 1 active, texture 5 becomes the fifth
		// food entry.
		for(int i = 0; i < Datas.numberFoodsBonus; i++)
		{
			if(GameManager.Instance.CurrentPlayer.Inventory.BonusActive[i])
			{
				FoodsNamesTotal.Add(Datas.ConsumablesBonusNames[i]);
				FoodTextures.Add(_ingameAssets.FoodTextures[i + Datas.numberFoods]);
			}
		}
			
		FoodsDescTotal = new List<LocalizationID>(Datas.FoodDesc);
		
		for(int i = 0; i < Datas.numberFoodsBonus; i++)
		{
			if(GameManager.Instance.CurrentPlayer.Inventory.BonusActive[i])
			{
				FoodsDescTotal.Add(Datas.ConsumablesBonusDesc[i]);
			}
		}
		
		// The medicine count is the number of Consumables enum names minus numberFoods, so that
		// enum lists foods before medicines.
		for(int i = 0; i < Datas.Consumables.GetNames(typeof(Datas.Consumables)).Length - Datas.numberFoods ;i++)
		{
			MedicsTextures.Add(_ingameAssets.MedicineTextures[i]);
		}
		
		MedicsNamesTotal = new List<LocalizationID>(Datas.MedicNames);
		
		// Bonus slots from numberFoodsBonus upward are medicine bonuses. Their texture index skips
		// the base medicine textures: with numberFoodsBonus = 2 and 3 base medicines, slot 3 uses
		// texture (3-2)+3 = 4.
		for(int i = Datas.numberFoodsBonus; i < GameManager.Instance.CurrentPlayer.Inventory.ConsumablesBonus.Count; i++)
		{
			if(GameManager.Instance.CurrentPlayer.Inventory.BonusActive[i])
			{
				MedicsNamesTotal.Add(Datas.ConsumablesBonusNames[i]);
				MedicsTextures.Add(_ingameAssets.MedicineTextures[(i - Datas.numberFoodsBonus)+ Datas.Consumables.GetNames(typeof(Datas.Consumables)).Length - Datas.numberFoods]);
			}
		}
		
		MedicsDescTotal = new List<LocalizationID>(Datas.MedicDesc);
		
		for(int i = Datas.numberFoodsBonus; i < GameManager.Instance.CurrentPlayer.Inventory.ConsumablesBonus.Count; i++)
		{
			if(GameManager.Instance.CurrentPlayer.Inventory.BonusActive[i])
			{
				MedicsDescTotal.Add(Datas.ConsumablesBonusDesc[i]);
			}
		}
		
		for(int i = 0; i < _ingameAssets.ProductionTextures.Length ;i++)
		{
			ProductionsTextures.Add(_ingameAssets.ProductionTextures[i]);
		}
		
		
		// The Dry season style variants are used for the buy and exit buttons.
		string seasonString = Datas.Seasons.Dry.ToString();
		
		// Font sizes scale with the menu height, which is 60% of the screen height; at 1080 pixels
		// this gives 648/33 = 19 for descriptions in integer arithmetic.
		_Description = LocalizationManager.Instance.AdaptFont(skin.GetStyle("DescriptionLabel"),Screen.height*6/10*1/33);
		_TitleName  = LocalizationManager.Instance.AdaptFont(skin.label,Screen.height*6/10*1/15);
		_Titles	= LocalizationManager.Instance.AdaptFont(skin.GetStyle("Titles"),Screen.height*6/10*1/18);
		
		
		_Buy = LocalizationManager.Instance.AdaptFont(skin.GetStyle("HayLongButton" + seasonString),Screen.height*6/10*1/24);	
		_HayButton = LocalizationManager.Instance.AdaptFont(skin.GetStyle("HayButton" + seasonString),Screen.height*1/30);
		
	}
	
	void Update()
	{
		timerText += Time.deltaTime;
		
		if(timerText > 2)
		{
			timerText = 0;
		}
	}
	
	void OnGUI()
	{
		// The width keeps a 1470:915 ratio to the height; at 1080 pixels that is 648 high by 1041
		// wide.
		int menuHeight = Screen.height*6/10;
		int menuWidth = menuHeight*1470/915;
		
		float popUpTop = Screen.height*0.2f;
		
		GUI.depth = 2;
		
		Rect popUpRect = new Rect((Screen.width-menuWidth)/2, popUpTop, menuWidth, menuHeight);
		
		_checkOutsideClick(Event.current, popUpRect);
		
		GUI.DrawTexture(popUpRect, background);
		
		GUI.skin = skin;
		
		// One background image per tab highlights the active tab.
		Rect backgroundRect = new Rect( popUpRect.x + popUpRect.width*0.11f, popUpRect.y + popUpRect.height*0.15f, popUpRect.width*0.79f, popUpRect.height*0.75f );
		
		if(_currentMenu == 0)
			GUI.DrawTexture(backgroundRect, _tabBackLeft);
			
		else if(_currentMenu == 1)
			GUI.DrawTexture(backgroundRect, _tabBackCenter);
		
		else
			GUI.DrawTexture(backgroundRect, _tabBackRight);
		
		// Column j is both the label of category j and the slot for item _navigationIndex+j. The
		// item lists are rebuilt on every pass.
		for(int j = 0; j < 3; j++)
		{
			float itemWidth = menuWidth*0.26f;
			float itermHeight = menuHeight*0.55f;
			
			List<LocalizationID> currentItemsName;
			List<LocalizationID> currentItemsDesc;
			List<int> currentItemsAmount = new List<int>();
			List<bool> currentItemsBuyActive = new List<bool>();
			List<Texture> currentItemsTexture = new List<Texture>();
		
		
			switch(_currentMenu)
			{
				case 0:
				{
					currentItemsName = FoodsNamesTotal;
					currentItemsDesc = FoodsDescTotal;
			
					// Base foods are always buyable, and active bonus foods take their
					// BonusBuyActive flag, which matches the order used in Start.
					for(int i = 0; i < Datas.numberFoods; i++)
					{
						currentItemsAmount.Add(GameManager.Instance.CurrentPlayer.Inventory.Consumables[i]);
						currentItemsBuyActive.Add(true);
					}
					for(int i = 0; i < Datas.numberFoodsBonus; i++)
					{
						if(GameManager.Instance.CurrentPlayer.Inventory.BonusActive[i])
						{
							currentItemsAmount.Add(GameManager.Instance.CurrentPlayer.Inventory.ConsumablesBonus[i]);
							currentItemsBuyActive.Add(GameManager.Instance.CurrentPlayer.Inventory.BonusBuyActive[i]);
						}
					}
					
					currentItemsTexture = FoodTextures;
				}
				break;
				
				case 1:
				{
					currentItemsName = MedicsNamesTotal;
					currentItemsDesc = MedicsDescTotal;
					
					// In Consumables, the medicine amounts start after the numberFoods food
					// entries.
					for(int i = Datas.numberFoods; i < GameManager.Instance.CurrentPlayer.Inventory.Consumables.Count ;i++)
					{
						currentItemsAmount.Add(GameManager.Instance.CurrentPlayer.Inventory.Consumables[i]);
						currentItemsBuyActive.Add(true);
					}
					for(int i = Datas.numberFoodsBonus; i < GameManager.Instance.CurrentPlayer.Inventory.ConsumablesBonus.Count ;i++)
					{
						if(GameManager.Instance.CurrentPlayer.Inventory.BonusActive[i])
						{
							currentItemsAmount.Add(GameManager.Instance.CurrentPlayer.Inventory.ConsumablesBonus[i]);
							currentItemsBuyActive.Add(GameManager.Instance.CurrentPlayer.Inventory.BonusBuyActive[i]);
						}
					}
					
					currentItemsTexture = MedicsTextures;
				}
				break;
				
				default:
					currentItemsName = Datas.ProductionNames;
					currentItemsDesc = Datas.ProductionDesc;
					
					// Production fills no buy flags; the buy test checks _currentMenu <= 1 before
					// it reads currentItemsBuyActive, so the empty list is never indexed.
					currentItemsAmount = GameManager.Instance.CurrentPlayer.Inventory.Production;
					currentItemsTexture = ProductionsTextures;
				break;
			}
			
			// Columns start 0.388 menuWidth left of centre, and each is 0.26 menuWidth wide, so
			// the three together span 0.78 menuWidth.
			GUI.BeginGroup(new Rect((Screen.width/2 - menuWidth*0.388f) + j*itemWidth, popUpTop + itermHeight*0.2f, itemWidth, itermHeight*1.4f));
			
			Rect categoryLabel = new Rect(0, itermHeight*0.05f, itemWidth, menuHeight*0.10f);
			
			GUI.Label(new Rect(0, itermHeight*0.025f, itemWidth, menuHeight*0.15f),LocalizationManager.Instance.GetString((Datas.InventoryCategories[j])),_TitleName);
			
			// A MouseUp on another tab's label switches tab, resets paging, closes the group and
			// returns at once, so the rest of this frame is not drawn with the old tab's lists.
			if(_currentMenu != j)
			{
				if(Event.current.type == EventType.MouseUp && categoryLabel.Contains(Event.current.mousePosition))
				{
					MenuManager.Instance.ClicButton();
					_currentMenu = j;
					_navigationIndex = 0;
					
					GUI.EndGroup();	
					return;
				}
			}
			
			int itemIndex = _navigationIndex + j;
			
			// When itemIndex is past the end of the list, the column shows only its category
			// label.
			if(itemIndex < currentItemsName.Count )
			{
				GUI.DrawTexture(new Rect(itemWidth*0.07f, itermHeight*0.86f, itemWidth*0.86f, itermHeight*0.51f), _itemDescriptionBox);
				
				GUI.Label(new Rect(itemWidth*0.10f, itermHeight*0.87f, itemWidth*0.8f, itermHeight*0.3f),LocalizationManager.Instance.GetString((currentItemsDesc)[itemIndex]),_Description);
				
				// _Titles is shared with the count label, so its alignment is changed only for the
				// name and then restored.
				TextAnchor tAlign = _Titles.alignment;
				_Titles.alignment = TextAnchor.UpperCenter;
				GUI.Label(new Rect(0, itermHeight*0.26f, itemWidth, itermHeight*0.4f),LocalizationManager.Instance.GetString((currentItemsName)[itemIndex]),_Titles);
				_Titles.alignment = tAlign;
				GUI.DrawTexture(new Rect(itemWidth*0.1f, itermHeight*0.48f, itemWidth*0.5f, itemWidth*0.5f), (currentItemsTexture)[itemIndex]);
				
				// The buy button appears only for foods or medicines whose amount is zero or less
				// and whose buy flag is set; their count blinks red.
				if(currentItemsAmount[itemIndex] <= 0 && _currentMenu <= 1 && currentItemsBuyActive[itemIndex])
				{
					Color tempColor = _Titles.normal.textColor;
					_Titles.normal.textColor = Color.red;
					if(timerText < 1)
					{
						GUI.Label(new Rect(itemWidth*0.57f, itermHeight*0.7f, itemWidth*0.4f, itermHeight*0.2f),"X" + currentItemsAmount[itemIndex].ToString(),_Titles);
					}
					_Titles.normal.textColor = tempColor;
					
					
					if(GUI.Button(new Rect(itemWidth*0.585f, itermHeight*0.5f, itemWidth*0.4f, itermHeight*0.2f),LocalizationManager.Instance.GetString(LocalizationID.LANG_BUY),_Buy))
					{
						if(_currentMenu == 1)
						{
							// Medicines come after all foods, including the active food bonuses,
							// in the market index, so the index is offset by
							// FoodsNamesTotal.Count.
							GameManager.Instance.CurrentPlayer.BottomBar.OpenMenu((int)BOTTOMMENU.MARKET,itemIndex+FoodsNamesTotal.Count,false);
						}
						else if(_currentMenu == 0)
						{
							GameManager.Instance.CurrentPlayer.BottomBar.OpenMenu((int)BOTTOMMENU.MARKET,itemIndex,false);
						}
					}
				}
				else
				{
					GUI.Label(new Rect(itemWidth*0.57f, itermHeight*0.7f, itemWidth*0.4f, itermHeight*0.2f),"X" + currentItemsAmount[itemIndex].ToString(),_Titles);
				}
			}
			
			GUI.EndGroup();	
		
			// The left arrow appears once paging has moved off the first item.
			if(_navigationIndex > 0)
			{
				if(GUI.Button(new Rect(Screen.width/2 - menuWidth*0.44f, popUpTop + menuHeight/2, menuHeight*0.1f, menuHeight*0.1f),string.Empty, skin.GetStyle("LeftArrow")))
				{
					MenuManager.Instance.ClicButton();
					
					_navigationIndex--;
				}
			}
			// The right arrow shows while more than three items remain from the current index;
			// with 5 items and an index of 2 it is hidden.
			if(currentItemsName.Count - _navigationIndex > 3)
			{
				if(GUI.Button(new Rect(Screen.width/2 + menuWidth*0.39f, popUpTop + menuHeight/2, menuHeight*0.1f, menuHeight*0.1f),string.Empty, skin.GetStyle("RightArrow")))
				{
					MenuManager.Instance.ClicButton();
					
					_navigationIndex++;
				}
			}

			// The exit button is 11% of the screen height and extends a quarter of its size below
			// the popup; the cross icon is drawn over it afterwards.
			float _HayWidth = Screen.height*11/100;
			Rect exitRect = new Rect(Screen.width/2-_HayWidth/2,popUpTop + menuHeight - _HayWidth*3/4,_HayWidth,_HayWidth);
			if( GUI.Button(exitRect,string.Empty, _HayButton))
			{
				MenuManager.Instance.ClicButton();
				GameManager.Instance.CurrentPlayer.BottomBar.CloseCurrentMenu();
			}			
			
			GUI.DrawTexture(exitRect,GameManager.Instance.CommonAssets.CrossIcon);
		}
		// The stock icon is 20% of the menu height and is centred horizontally at the top edge of
		// the popup.
		float _haySize = menuHeight*0.2f;
		
		GUI.DrawTexture(new Rect(Screen.width/2-_haySize/2,popUpTop,_haySize,_haySize),_ingameAssets.StockTexture);
	}
}
