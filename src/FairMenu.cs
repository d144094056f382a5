/*
 * Draws and drives the in-game fair window where the player buys new animals and sells owned ones,
 * using Unity's immediate-mode GUI. Start caches textures and font-scaled styles. Update applies a
 * pending forceIndex, runs the two-second blink timer and sets animalNormalNumber; OnGUI then
 * redraws everything on each GUI event. OnGUI switches on _currentAnimal: -1 shows a three-slot
 * carousel with a buy tab and a sell tab, a value of 0 or more shows the customization screen for
 * that animal type, and -2 draws nothing after a limit warning. TestBuildingAnimal gates purchases
 * on housing buildings, and onSellConfirmation completes a sale once the dialog is answered.
 */
using UnityEngine;
using System;

public class FairMenu : BaseMenuIngame
{
	private Texture _itemDescriptionBox;
	private Texture _tabBackRight;
	private Texture _tabBackLeft;
	/// <summary>
	/// Reads and writes the base menu's _skin, so the assignment in Start sets the skin used as
	/// GUI.skin in every OnGUI pass.
	/// </summary>
	private GUISkin commonSkin { get { return _skin; } set { _skin = value; } }
	/// <summary>
	/// Full window backdrop, taken from the base menu's _backgroundTexture and drawn both for the
	/// carousel and for the customization screen.
	/// </summary>
	private Texture _tabBackground { get { return _backgroundTexture; } }
	
	/// <summary>
	/// Set from outside to jump the carousel. Update copies any value of 0 or more into
	/// _navigationIndex once and then resets this to -1, so each value is consumed on the next
	/// frame.
	/// </summary>
	public int forceIndex = -1;
	
	/// <summary>
	/// 0 shows the buy tab and 1 the sell tab; switching tabs also resets _navigationIndex to 0.
	/// </summary>
	private int _currentMenu = 0;
	/// <summary>
	/// -1 shows the carousel, a value of 0 or more is the animal type being customized before
	/// purchase, and -2 hides the whole window after a limit warning. Start resets it to -1.
	/// </summary>
	private int _currentAnimal = -1;
	/// <summary>
	/// Chosen color slot, 0 to 3, or 0 to 4 when the color bonus is on. It picks both the preview
	/// icon and the swatch in AnimalColorsTextures.
	/// </summary>
	private int _animalColor = 0;
	/// <summary>
	/// Reads AnimalManager's colorBonus on each access, so the color range follows the current
	/// bonus state.
	/// </summary>
	private bool _bonusColor { get { return AnimalManager.Instance.colorBonus; } }
	private string _animalName= string.Empty;
	/// <summary>
	/// Size from 1 to 3, passed to addAnimal. Only the size arrows change it, so the last chosen
	/// value carries over to the next purchase.
	/// </summary>
	private int _animalSize = 1;
	/// <summary>
	/// Price captured when the Sell button is clicked. It is paid out in onSellConfirmation and
	/// reset to 0 afterwards.
	/// </summary>
	private int _soldPrice = 0;
	/// <summary>
	/// Index of the first of the three carousel slots; the slots show this index plus 0, 1 and 2,
	/// wrapped once.
	/// </summary>
	private int _navigationIndex = 0;
	/// <summary>
	/// Shared per-slot value. In the buy tab it is the slot's type index; in the sell tab it is the
	/// owned animal's type cast to int. It drives the price, icon and description of the slot being
	/// drawn.
	/// </summary>
	private int animalTypeIndex = 0;
	/// <summary>
	/// Number of entries the carousel cycles through. Update sets it each frame, and the sell tab
	/// then recounts it as the number of owned animals that are not special.
	/// </summary>
	private int animalNormalNumber = 0;
	/// <summary>
	/// Index in AnimalManager's animals list that is awaiting sale confirmation. -1 means no dialog
	/// is pending and enables the Sell buttons.
	/// </summary>
	private int _indexAnimalSell = -1;
	
	/// <summary>
	/// Seconds since the last reset, wrapped to 0 after 2. The unaffordable price label is drawn
	/// only while this is below 1, so it blinks once every two seconds.
	/// </summary>
	float timerText = 0;
	
	/// <summary>
	/// Button style whose only look is the lock texture in every state; it is drawn over locked buy
	/// slots.
	/// </summary>
	private GUIStyle lockGuiStyle;
	
	private GUIStyle _Description;
	private GUIStyle _HayButton;
	private GUIStyle _HayLongButton;
	private GUIStyle _HayLongButtonInactive;
	private GUIStyle _Titles;
	private GUIStyle _TitleName;
	
	void Start()
	{
		Init();
		_itemDescriptionBox = _ingameAssets.IngameMenuItemDesc;
		_tabBackRight=_ingameAssets.IngameMenu2TabRightBackground;
		_tabBackLeft=_ingameAssets.IngameMenu2TabLeftBackground;
		
		CommonAssets cA = GameManager.Instance.CommonAssets;
		commonSkin = cA.CommonMenuSkin;
		// Style lookups below append this to the base style name, so they use the Dry variant of
		// each style whatever the player's current season is.
		string currentSeason = Datas.Seasons.Dry.ToString();
		
		// Font sizes use integer math evaluated left to right. On a 1080-pixel screen, 1080*6/10 =
		// 648 and 648*1/15 = 43 for titles; the description style gets 648/33 = 19 and the hay
		// button 1080/30 = 36.
		_TitleName = LocalizationManager.Instance.AdaptFont(commonSkin.label, Screen.height*6/10*1/15);
		
		_Description = LocalizationManager.Instance.AdaptFont(commonSkin.GetStyle("DescriptionLabel"), Screen.height*6/10*1/33);
		_HayButton = LocalizationManager.Instance.AdaptFont(commonSkin.GetStyle("HayButton" + currentSeason), Screen.height*1/30);
		_HayLongButton = LocalizationManager.Instance.AdaptFont(commonSkin.GetStyle("HayLongButton" + currentSeason), Screen.height*6/10*1/19);
		_HayLongButtonInactive = LocalizationManager.Instance.AdaptFont(commonSkin.GetStyle("HayLongButtonInactive" + currentSeason), Screen.height*6/10*1/19);
		_Titles = LocalizationManager.Instance.AdaptFont(commonSkin.GetStyle("Titles"), Screen.height*6/10*1/19);
		
		
		// The menu opens on the buy tab carousel with no animal selected.
		_currentAnimal = -1;
		_currentMenu = 0;
		_navigationIndex = 0;
		
		lockGuiStyle= new GUIStyle();
		lockGuiStyle.normal.background = (Texture2D)_ingameAssets.Lock;
		lockGuiStyle.active.background = (Texture2D)_ingameAssets.Lock;
		lockGuiStyle.hover.background = (Texture2D)_ingameAssets.Lock;
	}
	
	void Update()
	{
		
		// A pending forceIndex is applied before OnGUI runs this frame, then cleared so it acts
		// only once.
		if(forceIndex >= 0)
		{
			_navigationIndex = forceIndex;
			forceIndex = -1;
		}
		
		timerText += Time.deltaTime;
		if(timerText > 2.0f)
		{
			timerText = 0.0f;
		}
		
		// The two counts cancel out, so this equals Datas.numberAnimalBonus. The buy tab cycles
		// through that many types, while the sell tab overwrites the value in OnGUI.
		animalNormalNumber = Datas.AnimalNames.Count - (Datas.AnimalNames.Count - Datas.numberAnimalBonus);
	}
	
	
	void OnGUI()
	{
		// A depth of 2 draws this window behind GUI scripts that use lower depth values.
		GUI.depth = 2;
		
		// The window is 60% of the screen height with a 1470:915 aspect ratio. At 1080 pixels, a
		// height of 648 gives a width of 648*1470/915 = 1041; the window is placed 216 pixels from
		// the top and centered horizontally.
		int height = Screen.height*6/10;
		int width = 	height*1470/915;
		float y =Screen.height * 0.2f;
		float x =	(Screen.width-width)/2;
		int price = 0;
		int animalTypeNumber = 0;
		
		Rect originalBackgroundRect = new Rect(x, y, width, height);
		// Runs on every event in every state, including -2, where nothing else in this method
		// reacts.
		_checkOutsideClick(Event.current, originalBackgroundRect);
			
		GUI.skin = commonSkin;
		
		if(_currentAnimal == -1)
		{
			GUI.DrawTexture(originalBackgroundRect,_tabBackground);

			Rect tabBackground = new Rect(	originalBackgroundRect.x + originalBackgroundRect.width*0.11f,
				originalBackgroundRect.y + originalBackgroundRect.height*0.12f,
				originalBackgroundRect.width*0.79f,
				originalBackgroundRect.height*0.75f);
			
			// In the buy tab, the Buy header is a plain label and the Sell header acts as the tab
			// switch.
			if(_currentMenu == 0)
			{
				GUI.DrawTexture(tabBackground,_tabBackLeft);
				
				GUI.Label(new Rect(x+width*0.11f, y + height*0.12f, width*0.25f, height*0.1f), LocalizationManager.Instance.GetString(LocalizationID.LANG_BUY),_TitleName);
				
				Rect rectTabSale = new Rect(x+width*0.64f, y + height*0.12f, width*0.25f, height*0.1f);
				
				GUI.Label(rectTabSale , LocalizationManager.Instance.GetString(LocalizationID.LANG_SELL),_TitleName);
				// Tab headers are labels, so clicks are detected by testing the raw MouseDown
				// position instead of using GUI.Button.
				if(Event.current.type == EventType.MouseDown && rectTabSale.Contains(Event.current.mousePosition))
				{
					MenuManager.Instance.ClicButton();
					_currentMenu = 1;
					_navigationIndex = 0;
				}		
			}	
			else
			{
				GUI.DrawTexture(tabBackground,_tabBackRight);
				
				// Recounts owned animals that are not special. The same count is repeated per slot
				// below and bounds the arrows.
				animalNormalNumber = 0;
				for (int i = 0; i < AnimalManager.Instance.animals.Count; i++)
				{
					if(AnimalManager.Instance.animals[i].IsSpecial == false)
					{
						animalNormalNumber += 1;
					}
				}
				
				Rect rectTabBuy = new Rect(x+width*0.11f, y + height*0.12f, width*0.25f, height*0.1f);
				
				GUI.Label(rectTabBuy , LocalizationManager.Instance.GetString(LocalizationID.LANG_BUY),_TitleName);
				if(Event.current.type == EventType.MouseDown && rectTabBuy.Contains(Event.current.mousePosition))
				{
					MenuManager.Instance.ClicButton();
					_currentMenu = 0;
					_navigationIndex = 0;
				}	
				GUI.Label(new Rect(x+width*0.64f, y + height*0.12f, width*0.25f, height*0.1f), LocalizationManager.Instance.GetString(LocalizationID.LANG_SELL),_TitleName);
			}
			
			// Draws three slots side by side. Each slot gets its own group, so the rectangles
			// inside are relative to the slot.
			for(int i = 0; i < 3; i++)
			{
				int selectedAnimalTypeN = 0;
				float subBackgroundWidth=width*0.26f;
				float subBackgroundHeight=height*0.65f;
				
				GUI.BeginGroup(new Rect((Screen.width/2)-width*0.388f+ i * subBackgroundWidth,y+subBackgroundHeight*0.35f,subBackgroundWidth,subBackgroundHeight*1.2f));
				string animalName = string.Empty;
				if(_currentMenu == 0)
				{
					// Wraps once past the end: with 8 types and _navigationIndex 7, the slots show
					// types 7, 0 and 1.
					animalTypeIndex=_navigationIndex+i;
					if( animalTypeIndex >= animalNormalNumber)
					{
						animalTypeIndex = animalTypeIndex - animalNormalNumber;
					}
					
					// The price is the seasonal base scaled by a percentage factor and truncated:
					// a base of 200 with a factor of 150 gives (int)(200*150/100) = 300. Seasons
					// other than Dry and Wet use the dry table.
					switch(GameManager.Instance.CurrentPlayer.CurrentSeason)
					{
					case Datas.Seasons.Dry:
						price = (int)(GameManager.Instance.CurrentPlayer.AnimalPricesDry[animalTypeIndex]*(float)GameManager.Instance.CurrentPlayer.AnimalPricesFactor[animalTypeIndex]/100.0f);
						break;
					case Datas.Seasons.Wet:
						price = (int)(GameManager.Instance.CurrentPlayer.AnimalPricesWet[animalTypeIndex]*(float)GameManager.Instance.CurrentPlayer.AnimalPricesFactor[animalTypeIndex]/100.0f);
						break;
					default:
						price = (int)(GameManager.Instance.CurrentPlayer.AnimalPricesDry[animalTypeIndex]*(float)GameManager.Instance.CurrentPlayer.AnimalPricesFactor[animalTypeIndex]/100.0f);
						break;
					}
					
					animalName = LocalizationManager.Instance.GetString(Datas.AnimalNames[animalTypeIndex]);
				}
				else if(_currentMenu == 1)
				{
					animalNormalNumber = 0;
					for (int k = 0; k < AnimalManager.Instance.animals.Count; k++)
					{
						if(AnimalManager.Instance.animals[k].IsSpecial == false)
						{
							animalNormalNumber += 1;
						}
					}
					
					// selectedAnimalTypeN indexes the filtered list of non-special owned animals,
					// not the full animals list.
					selectedAnimalTypeN =_navigationIndex+i;
					// With fewer than three such animals, only slots that map to an existing one
					// are drawn: two animals and _navigationIndex 0 fill slots 0 and 1 and leave
					// slot 2 empty. With three or more, any index below count+3 passes, which
					// covers every slot while _navigationIndex stays below the count, and it is
					// wrapped below.
					if((	selectedAnimalTypeN < animalNormalNumber && animalNormalNumber < 3		)	||
						(	selectedAnimalTypeN < animalNormalNumber+3 && animalNormalNumber >= 3	)	||
						(	selectedAnimalTypeN > animalNormalNumber+2 && animalNormalNumber > 3	))
					{
					
						if(selectedAnimalTypeN >= animalNormalNumber)
						{
							selectedAnimalTypeN = selectedAnimalTypeN-animalNormalNumber;
						}
						
						// Maps the filtered position back to its index in the full animals list,
						// which the sell button and onSellConfirmation use.
						animalTypeNumber = AnimalManager.Instance.animals.IndexOf(AnimalManager.Instance.animals.FindAll(delegate(Animal b) { return b.IsSpecial == false; })[selectedAnimalTypeN]);
						
						animalName = AnimalManager.Instance.animals[animalTypeNumber].name;
						animalTypeIndex = (int)(AnimalManager.Instance.animals[animalTypeNumber].type);
						
						switch(GameManager.Instance.CurrentPlayer.CurrentSeason)
						{
						case Datas.Seasons.Dry:
							price = (int)(GameManager.Instance.CurrentPlayer.AnimalSellPricesDry[animalTypeIndex]*(float)GameManager.Instance.CurrentPlayer.AnimalSellPricesFactor[animalTypeIndex]/100.0f);
							break;
						case Datas.Seasons.Wet:
							price = (int)(GameManager.Instance.CurrentPlayer.AnimalSellPricesWet[animalTypeIndex]*(float)GameManager.Instance.CurrentPlayer.AnimalSellPricesFactor[animalTypeIndex]/100.0f);
							break;
						default:
							price = (int)(GameManager.Instance.CurrentPlayer.AnimalSellPricesDry[animalTypeIndex]*(float)GameManager.Instance.CurrentPlayer.AnimalSellPricesFactor[animalTypeIndex]/100.0f);
							break;
						}
						// For these upgradable types the sell price is further scaled by the
						// factor for the animal's current level, read at UpgradeLevel-1, so level
						// 1 uses the first entry.
						if (		AnimalManager.Instance.animals[animalTypeNumber].type==Animal.Type.Pterano 
							||	AnimalManager.Instance.animals[animalTypeNumber].type==Animal.Type.Plesio 
							|| 	AnimalManager.Instance.animals[animalTypeNumber ].type==Animal.Type.Triceratops 
							|| 	AnimalManager.Instance.animals[animalTypeNumber ].type==Animal.Type.Spino
							|| 	AnimalManager.Instance.animals[animalTypeNumber ].type==Animal.Type.Trex) 
						{
							price=(int)(price * AnimalManager.Instance.animals[animalTypeNumber].UpgradePriceFactor[AnimalManager.Instance.animals[animalTypeNumber].UpgradeLevel-1]);
						}
					}
				}
	
				// Repeats the visibility test so that hidden sell slots stay blank, while buy
				// slots are always drawn. selectedAnimalTypeN is 0 in the buy tab and already
				// wrapped in the sell tab.
				if(_currentMenu == 0 || (_currentMenu == 1 && ((	selectedAnimalTypeN < animalNormalNumber && animalNormalNumber < 3		)	||
					(	selectedAnimalTypeN < animalNormalNumber+3 && animalNormalNumber >= 3	)	||
					(	selectedAnimalTypeN > animalNormalNumber+2 && animalNormalNumber > 3	))))
				{
		
					GUI.Label(new Rect(0,0,subBackgroundWidth,subBackgroundHeight*0.16f),animalName,_Titles);
					if(_currentMenu == 1)
					{
						// Owned animals show the icon for their own color; buy slots show color 0.
						GUI.DrawTexture(new Rect(subBackgroundWidth*0.25f,subBackgroundHeight*0.15f,subBackgroundWidth*0.6f, subBackgroundWidth*0.6f), _ingameAssets.animalPrefabs[animalTypeIndex].Icon[AnimalManager.Instance.animals[animalTypeNumber].Color]);
					}
					else
					{
						GUI.DrawTexture(new Rect(subBackgroundWidth*0.25f,subBackgroundHeight*0.15f,subBackgroundWidth*0.6f, subBackgroundWidth*0.6f), _ingameAssets.animalPrefabs[animalTypeIndex].Icon[0]);
					}
					
					GUI.DrawTexture(new Rect(subBackgroundWidth*0.1f,subBackgroundHeight*0.52f,subBackgroundWidth*0.8f, subBackgroundHeight*0.43f), _itemDescriptionBox);
					GUI.Label(new Rect(subBackgroundWidth*0.1f,subBackgroundHeight*0.52f,subBackgroundWidth*0.8f, subBackgroundHeight*0.25f),LocalizationManager.Instance.GetString(Datas.AnimalDescriptions[animalTypeIndex]),_Description);
					
					GUI.DrawTexture(new Rect(subBackgroundWidth*0.35f,subBackgroundHeight*0.805f,subBackgroundHeight*0.07f, subBackgroundHeight*0.09f), _ingameAssets.IconMoneyBag);
	
					if(_currentMenu == 0)
					{
						// A slot is buyable when the player can pay, the housing check passes
						// without showing a message, and the demo limit allows it: either the XP
						// level is within levelMaxDemo or the game is not a demo.
						if(GameManager.Instance.CurrentPlayer.currentMoney >= price && TestBuildingAnimal(animalTypeIndex,false) == true
							&& (GameManager.Instance.CurrentPlayer.currentXPLevel <= GameManager.Instance.levelMaxDemo || (GameManager.Instance.CurrentPlayer.currentXPLevel > GameManager.Instance.levelMaxDemo && GameManager.Instance.IsDemo == false)))
						{
							GUI.Label(new Rect(subBackgroundWidth*0.2f,subBackgroundHeight*0.82f,subBackgroundWidth*0.8f, subBackgroundHeight*0.15f),": "+price.ToString(),_Description);
							
							if(GUI.Button(new Rect(subBackgroundWidth*0.15f,subBackgroundHeight*0.9f,subBackgroundWidth*0.7f, height*0.1f),LocalizationManager.Instance.GetString(LocalizationID.LANG_BUY),_HayLongButton))
							{
								MenuManager.Instance.ClicButton();
								
								// The global limit is checked before the per-type limit. Either
								// failure closes the menu, shows a warning and sets -2, so this
								// window draws nothing afterwards.
								if(AnimalManager.Instance.TestTooManyAnimals(1) == true)
								{
									GameManager.Instance.CurrentPlayer.BottomBar.CloseCurrentMenu();
									MenuManager.Instance.OpenTutorialWindow(LocalizationManager.Instance.GetString(LocalizationID.LANG_ALL_WARN_LIMITE_MESS), 0.0f, false, 2, false, true, true, false);
									_currentAnimal = -2;
								}
								else if	(AnimalManager.Instance.AnimalNumberMax	(animalTypeIndex, 1) == true) // si pas assez de place pour l'animal adequat
								{
									GameManager.Instance.CurrentPlayer.BottomBar.CloseCurrentMenu();
									MenuManager.Instance.OpenTutorialWindow(LocalizationManager.Instance.GetString(Datas.LimitAnimalMessage[animalTypeIndex]), 0.0f, false, 2, false, true, true, false);
									_currentAnimal = -2;
								}
								else
								{
									// From the next pass on, OnGUI draws the customization screen
									// for this type instead of the carousel.
									_currentAnimal = animalTypeIndex;
									
									// A random default name is suggested only when there are fewer
									// owned animals than default names. The inner loop draws
									// again whenever an owned animal already has that name.
									// Otherwise the name field starts empty.
									if(AnimalManager.Instance.animals.Count < Datas.AnimalDefaultNames.Count)
									{
										_animalName = LocalizationManager.Instance.GetString(Datas.AnimalDefaultNames[UnityEngine.Random.Range(0,Datas.AnimalDefaultNames.Count)]);
										
										for (int n = 0; n < AnimalManager.Instance.animals.Count; n++)
										{
											if(AnimalManager.Instance.animals[n].name == _animalName)
											{
												_animalName = LocalizationManager.Instance.GetString(Datas.AnimalDefaultNames[UnityEngine.Random.Range(0,Datas.AnimalDefaultNames.Count)]);
												// Setting n to -1 restarts the scan from the first
												// animal after a new draw, because the loop
												// increment brings it back to 0.
												n = -1;
											}
										}
									}
									else
									{
										_animalName = string.Empty;
									}
									
									
									if(_bonusColor==true)
									{					
										// Random.Range with integers excludes the upper bound, so
										// the starting color is 0 to 4 with the bonus and 0 to 3
										// without, matching the ranges of the color arrows.
										_animalColor = UnityEngine.Random.Range(0,5);
									}
									else
									{
										_animalColor = UnityEngine.Random.Range(0,4);
									}
								}
							}
						}
						else
						{
							// In a locked slot, the lock icon is itself a button that shows the
							// housing message when a missing building is the reason for the lock.
							Rect rectLock = new Rect(subBackgroundWidth*0.4f,subBackgroundHeight*0.3f, subBackgroundWidth*0.3f, subBackgroundWidth*0.3f);
							if(GUI.Button(rectLock,"",lockGuiStyle) && TestBuildingAnimal(animalTypeIndex, false) == false)
							{
								// Called again with displayMessage true to open the warning, whose
								// click leads to the market.
								TestBuildingAnimal(animalTypeIndex, true);
							}
							
							// When housing is missing but the demo limit allows buying, the slot
							// offers an Expand farm button that raises the same warning and market
							// link.
							if(TestBuildingAnimal(animalTypeIndex, false) == false
								&& (GameManager.Instance.CurrentPlayer.currentXPLevel <= GameManager.Instance.levelMaxDemo || (GameManager.Instance.CurrentPlayer.currentXPLevel > GameManager.Instance.levelMaxDemo && GameManager.Instance.IsDemo == false)))
							{
								GUI.Label(new Rect(subBackgroundWidth*0.2f,subBackgroundHeight*0.82f,subBackgroundWidth*0.8f, subBackgroundHeight*0.15f),": "+price.ToString(),_Description);
								if(GUI.Button(new Rect(	subBackgroundWidth*0.15f,
														subBackgroundHeight*0.9f,
														subBackgroundWidth*0.7f,
														height*0.1f),
												LocalizationManager.Instance.GetString(LocalizationID.LANG_EXPAND_FARM),
												_HayLongButton))
								{
									TestBuildingAnimal(animalTypeIndex, true);
								}
							}
							else
							{
								if(GameManager.Instance.CurrentPlayer.currentXPLevel <= GameManager.Instance.levelMaxDemo || (GameManager.Instance.CurrentPlayer.currentXPLevel > GameManager.Instance.levelMaxDemo && GameManager.Instance.IsDemo == false))
								{
									// The style is shared by every slot, so its color is saved and
									// restored around the red blinking price to leave the other
									// labels unchanged.
									Color saveColor = _Description.normal.textColor;
									_Description.normal.textColor = Color.red;
									
									// Money is the only remaining reason at this point. The price
									// is drawn only during the first second of each two-second
									// timer cycle.
									if(timerText < 1.0f)
									{
										GUI.Label(new Rect(subBackgroundWidth*0.2f,subBackgroundHeight*0.82f,subBackgroundWidth*0.8f, subBackgroundHeight*0.15f),": "+price.ToString(),_Description);
									}
									
									_Description.normal.textColor = saveColor;
									

									GUI.Label(new Rect(subBackgroundWidth*0.15f,subBackgroundHeight*0.9f,subBackgroundWidth*0.7f, height*0.1f),
											LocalizationManager.Instance.GetString(LocalizationID.LANG_BUY),
											_HayLongButtonInactive);
								}
								
								else
								{
									// Beyond the demo level cap the price is shown, but buying
									// stays inactive.
									GUI.Label(new Rect(subBackgroundWidth*0.2f,subBackgroundHeight*0.82f,subBackgroundWidth*0.8f, subBackgroundHeight*0.15f),": "+price.ToString(),_Description);
									GUI.Label(new Rect(subBackgroundWidth*0.15f,subBackgroundHeight*0.9f,subBackgroundWidth*0.7f, height*0.1f),
											LocalizationManager.Instance.GetString(LocalizationID.LANG_BUY),
											_HayLongButtonInactive);
								}
							}

						}
					}
					else
					{
						// Selling is offered only while no other sale awaits confirmation, so a
						// second dialog cannot be opened.
						if(AnimalManager.Instance.animals.Count >= 1 && _indexAnimalSell == -1)
						{
							if(GameManager.Instance.CurrentPlayer.currentXPLevel <= GameManager.Instance.levelMaxDemo || (GameManager.Instance.CurrentPlayer.currentXPLevel > GameManager.Instance.levelMaxDemo && GameManager.Instance.IsDemo == false))
							{
								GUI.Label(new Rect(subBackgroundWidth*0.2f,subBackgroundHeight*0.82f,subBackgroundWidth*0.8f, subBackgroundHeight*0.15f),": "+price.ToString(),_Description);

								// Only healthy animals can be sold; sick ones show their disease
								// icon and an inactive button.
								if(AnimalManager.Instance.animals[animalTypeNumber].sickness == Animal.Sickness.Healthy)
								{
									if(GUI.Button(new Rect(subBackgroundWidth*0.15f,subBackgroundHeight*0.9f,subBackgroundWidth*0.7f, height*0.1f),LocalizationManager.Instance.GetString(LocalizationID.LANG_SELL),_HayLongButton))
									{
										MenuManager.Instance.ClicButton();
										// The index and price are stored now because the dialog
										// answers later, in onSellConfirmation, after this slot's
										// locals are gone.
										_indexAnimalSell = animalTypeNumber;
										_soldPrice = price;
										MessageWindow msgWindow = MenuManager.Instance.OpenDialog(LocalizationManager.Instance.GetString(LocalizationID.LANG_SELL_BUILDINGS_WARNING2),
																									false 							,
																									true							,
																									true							);
										
										// The handler is added to the returned window each time a
										// sale starts.
										msgWindow.YesNoButtonClicked += onSellConfirmation;
									}
								}
								
								else
								{
									// The texture index is the disease enum value minus one. This
									// branch is reached only when the sickness is not Healthy.
									GUI.DrawTexture(new Rect(subBackgroundWidth*0.08f, subBackgroundHeight*0.08f, subBackgroundWidth*0.3f, subBackgroundWidth*0.3f),_ingameAssets.DiseaseTextures[((int)AnimalManager.Instance.animals[animalTypeNumber].sickness)-1]);
									GUI.Label(new Rect(subBackgroundWidth*0.15f,subBackgroundHeight*0.9f,subBackgroundWidth*0.7f, height*0.1f),
											LocalizationManager.Instance.GetString(LocalizationID.LANG_SELL),
											_HayLongButtonInactive);
								}
							}
							else
							{
								// Past the demo level cap the price is shown, but selling is
								// inactive.
								GUI.Label(new Rect(subBackgroundWidth*0.2f,subBackgroundHeight*0.82f,subBackgroundWidth*0.8f, subBackgroundHeight*0.15f),": "+price.ToString(),_Description);
								GUI.Label(new Rect(subBackgroundWidth*0.15f,subBackgroundHeight*0.9f,subBackgroundWidth*0.7f, height*0.1f),
										LocalizationManager.Instance.GetString(LocalizationID.LANG_SELL),  
										_HayLongButtonInactive );
							}
						}
						else
						{
							// Fallback when no animals are owned or a sale is pending.
							GUI.Label(new Rect(subBackgroundWidth*0.2f,subBackgroundHeight*0.82f,subBackgroundWidth*0.8f, subBackgroundHeight*0.15f),": "+price.ToString(),_Description);
							GUI.Label(new Rect(subBackgroundWidth*0.15f,subBackgroundHeight*0.9f,subBackgroundWidth*0.7f, height*0.1f),
										LocalizationManager.Instance.GetString(LocalizationID.LANG_SELL),  
										_HayLongButtonInactive );
						}
					}
				}
				GUI.EndGroup();
			}
			
			// The arrows always appear in the buy tab, but in the sell tab only when there are
			// three or more non-special animals.
			if(_currentMenu == 0 || (_currentMenu == 1 && animalNormalNumber >= 3))
			{
				if(GUI.Button(new Rect((Screen.width/2)-width*0.45f,y+height/2,height*0.1f,height*0.1f),"", commonSkin.GetStyle("LeftArrow")))
				{
					MenuManager.Instance.ClicButton();
					_navigationIndex--;
					if(_navigationIndex<0)
					{
						// Left wraps to the last index: with a count of 8, going left from 0 lands
						// on 7.
						_navigationIndex=animalNormalNumber-1;
					}
				}
				
				
				if(GUI.Button(new Rect((Screen.width/2)+width*0.39f,y+height/2,height*0.1f,height*0.1f),"", commonSkin.GetStyle("RightArrow")))
				{
					MenuManager.Instance.ClicButton();
					_navigationIndex++;
					// Right arrow goes back to 0 once the index passes the last one.
					if(_navigationIndex > animalNormalNumber-1)
					{
						_navigationIndex=0;
					}
				}	
			}

		}
		else if(_currentAnimal > -1)
		{
			// Customization screen for the type in _currentAnimal, shown after a successful Buy
			// click.
			GUI.DrawTexture(originalBackgroundRect,_tabBackground);
			
			// The price is recomputed on every pass with the same formula as the buy slot, so it
			// follows a season change while the screen is open.
			switch(GameManager.Instance.CurrentPlayer.CurrentSeason)
			{
				case Datas.Seasons.Dry:
					price = (int)(GameManager.Instance.CurrentPlayer.AnimalPricesDry[_currentAnimal]*(float)GameManager.Instance.CurrentPlayer.AnimalPricesFactor[_currentAnimal]/100.0f);
					break;
				case Datas.Seasons.Wet:
					price = (int)(GameManager.Instance.CurrentPlayer.AnimalPricesWet[_currentAnimal]*(float)GameManager.Instance.CurrentPlayer.AnimalPricesFactor[_currentAnimal]/100.0f);
					break;
				default:
					price = (int)(GameManager.Instance.CurrentPlayer.AnimalPricesDry[_currentAnimal]*(float)GameManager.Instance.CurrentPlayer.AnimalPricesFactor[_currentAnimal]/100.0f);
					break;
			}
			
			GUI.DrawTexture(new Rect((Screen.width/2)-width*0.385f,y+height*0.2f,width*0.8f, height*0.65f),
												_ingameAssets.IngameMenuFullWhiteBackground);
			
			GUI.BeginGroup(new Rect((Screen.width/2)-width*0.385f,y+height*0.2f,width*0.8f, height*0.9f));
			
			float subBackgroundWidth=width*0.4f;
			float subBackgroundHeight=height*0.65f;

			GUI.Label(new Rect(0,0,subBackgroundWidth,subBackgroundHeight*0.2f),
						LocalizationManager.Instance.GetString(Datas.AnimalNames[_currentAnimal]));
			
			// Size changes only the preview. Sizes 1, 2 and 3 draw the icon at 0.3, 0.35 and 0.4
			// of the panel width, offset so that it stays centered in the 0.4 box.
			switch(_animalSize)
			{
				case 1:
					GUI.DrawTexture(new Rect(subBackgroundWidth*0.3f+subBackgroundWidth*0.05f,subBackgroundHeight*0.15f+subBackgroundWidth*0.05f,subBackgroundWidth*0.3f, subBackgroundWidth*0.3f), _ingameAssets.animalPrefabs[_currentAnimal].Icon[_animalColor]);
					break;
				case 2:
					GUI.DrawTexture(new Rect(subBackgroundWidth*0.3f+subBackgroundWidth*0.025f,subBackgroundHeight*0.15f+subBackgroundWidth*0.025f,subBackgroundWidth*0.35f, subBackgroundWidth*0.35f), _ingameAssets.animalPrefabs[_currentAnimal].Icon[_animalColor]);
					break;
				case 3:
					GUI.DrawTexture(new Rect(subBackgroundWidth*0.3f,subBackgroundHeight*0.15f,subBackgroundWidth*0.4f, subBackgroundWidth*0.4f), _ingameAssets.animalPrefabs[_currentAnimal].Icon[_animalColor]);
					break;
				default:
					GUI.DrawTexture(new Rect(subBackgroundWidth*0.3f,subBackgroundHeight*0.15f,subBackgroundWidth*0.4f, subBackgroundWidth*0.4f), _ingameAssets.animalPrefabs[_currentAnimal].Icon[_animalColor]);
					break;
			}
				
			GUI.DrawTexture(new Rect(subBackgroundWidth*0.1f,subBackgroundHeight*0.55f,subBackgroundWidth*0.8f, subBackgroundHeight*0.37f), _itemDescriptionBox);
			GUI.Label(new Rect(subBackgroundWidth*0.1f,subBackgroundHeight*0.55f,subBackgroundWidth*0.8f, subBackgroundHeight*0.25f),LocalizationManager.Instance.GetString(Datas.AnimalDescriptions[_currentAnimal]),_Description);
			
			GUI.Label(new Rect(subBackgroundWidth*0.2f,subBackgroundHeight*0.8f,subBackgroundWidth*0.7f, subBackgroundHeight*0.15f),": "+price.ToString(),_Description);
			GUI.DrawTexture(new Rect(subBackgroundWidth*0.3f,subBackgroundHeight*0.78f,subBackgroundHeight*0.1f, subBackgroundHeight*0.12f), _ingameAssets.IconMoneyBag);
			
			GUI.Label(new Rect(subBackgroundWidth*1.1f,0,subBackgroundWidth*0.7f,subBackgroundHeight*0.2f), LocalizationManager.Instance.GetString(LocalizationID.LANG_PERSO_NAME));
			GUI.DrawTexture(new Rect(subBackgroundWidth*1.1f,subBackgroundHeight*0.15f,subBackgroundWidth*0.7f,subBackgroundHeight*0.15f), _ingameAssets.TextFieldBackground);
			// Naming the field and focusing it on every pass keeps keyboard input in the name box;
			// input is capped at 10 characters.
			GUI.SetNextControlName("Text");
			_animalName = GUI.TextField(new Rect(subBackgroundWidth*1.1f,subBackgroundHeight*0.15f,subBackgroundWidth*0.7f,subBackgroundHeight*0.15f),_animalName,10 , commonSkin.textField);
			GUI.FocusControl("Text");
			
			// Size can be picked only for types that IsProducter accepts; other types keep the
			// last _animalSize value.
			if(AnimalManager.Instance.IsProducter(_currentAnimal))
			{
				GUI.Label(new Rect(subBackgroundWidth*1.1f,subBackgroundHeight*0.3f,subBackgroundWidth*0.7f,subBackgroundHeight*0.2f), LocalizationManager.Instance.GetString(LocalizationID.LANG_PERSO_SIZE));
				
				if(GUI.Button(new Rect(subBackgroundWidth*1.1f,subBackgroundHeight*0.47f,subBackgroundHeight*0.1f,subBackgroundHeight*0.1f),"", commonSkin.GetStyle("LeftArrow")))
				{
					MenuManager.Instance.ClicButton();
					// Size cycles from 1 to 3 in both directions.
					_animalSize--;
					if(_animalSize < 1)
					{
						_animalSize = 3;	
					}
				}
				
				if(GUI.Button(new Rect(subBackgroundWidth*1.7f,subBackgroundHeight*0.47f,subBackgroundHeight*0.1f,subBackgroundHeight*0.1f),"", commonSkin.GetStyle("RightArrow")))
				{
					MenuManager.Instance.ClicButton();
					_animalSize++;
					if(_animalSize > 3)
					{
						_animalSize = 1;	
					}
				}
				
				GUI.DrawTexture(new Rect(subBackgroundWidth*1.3f,subBackgroundHeight*0.45f,subBackgroundWidth*0.3f,subBackgroundHeight*0.15f), _ingameAssets.TextFieldBackground);
				GUI.Label(new Rect(subBackgroundWidth*1.3f,subBackgroundHeight*0.45f,subBackgroundWidth*0.3f,subBackgroundHeight*0.17f), _animalSize.ToString());
			}
			
			GUI.Label(new Rect(subBackgroundWidth*1.1f,subBackgroundHeight*0.6f,subBackgroundWidth*0.7f,subBackgroundHeight*0.2f), LocalizationManager.Instance.GetString(LocalizationID.LANG_PERSO_COLOR));
			
			if(GUI.Button(new Rect(subBackgroundWidth*1.1f,subBackgroundHeight*0.77f,subBackgroundHeight*0.1f,subBackgroundHeight*0.1f),"", commonSkin.GetStyle("LeftArrow")))
			{
				MenuManager.Instance.ClicButton();
				_animalColor--;
				
				// Left wraps to the highest slot, which is 4 with the bonus and 3 without.
				if(_animalColor < 0 && _bonusColor == true)
				{
					_animalColor = 4;	
				}
				else if (_animalColor < 0)
				{
					_animalColor = 3;
				}
			}
			
			if(GUI.Button(new Rect(subBackgroundWidth*1.7f,subBackgroundHeight*0.77f,subBackgroundHeight*0.1f,subBackgroundHeight*0.1f),"", commonSkin.GetStyle("RightArrow")))
			{
				MenuManager.Instance.ClicButton();
				_animalColor++;
				
				// Right wraps to 0 after 3 without the bonus, or after 4 with it.
				if(_animalColor > 3 && _bonusColor == false)
				{
					_animalColor = 0;	
				}
				else if (_animalColor > 4 && _bonusColor == true)
				{
					_animalColor = 0;
				}
			}
			
			// Swatches are stored five per type, so type 2 with color 4 uses entry 2*5+4 = 14.
			GUI.DrawTexture(new Rect(subBackgroundWidth*1.3f,subBackgroundHeight*0.75f,subBackgroundWidth*0.3f,subBackgroundHeight*0.15f), _ingameAssets.AnimalColorsTextures[_currentAnimal*5+_animalColor]);
			
			GUI.EndGroup();

			// The OK and cancel buttons sit below the panel, a quarter of the window width to each
			// side of center, with their y at height*1.15 from the top of the screen.
			float buttonSize=Screen.height*0.11f;
			if(GUI.Button(new Rect(Screen.width/2 -buttonSize/2f +width*0.25f,height*1.15f,buttonSize,buttonSize),LocalizationManager.Instance.GetString(LocalizationID.LANG_POPUP_CONFIRM_OK),_HayButton))
			{
				MenuManager.Instance.ClicButton();
				// Confirming pays the price, spawns the animal with the chosen name, size and
				// color, centers the camera on it and points the animal switcher at the new
				// animal's index in the list.
				GameManager.Instance.CurrentPlayer.ChangeMoney(-price);
				MenuManager.Instance.BuySound();
				Animal newAnimal = AnimalManager.Instance.addAnimal((Animal.Type)_currentAnimal, _animalName, _animalSize, _animalColor);
				Camera.main.GetComponent<CameraController>().Focus(newAnimal.transform.position);	
				GameManager.Instance.CurrentPlayer.AnimalSwitcher._navigationIndex= AnimalManager.Instance.animals.FindIndex(delegate(Animal b){return b == newAnimal;});
				
				// Buying type 6 shows tutorial message 29 until its display counter reaches the
				// configured maximum; the counter is raised each time the message appears.
				if(GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[29] < GameManager.Instance.CurrentPlayer.DidacticielMessagesMaxDisplay[29] && _currentAnimal == 6)
				{
					GameManager.Instance.CurrentPlayer.BottomBar.CloseCurrentMenu();
					GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[29] ++;
					MenuManager.Instance.OpenTutorialWindow(LocalizationManager.Instance.GetString(Datas.DidacticielMessage[29]), 0.0f, false, 2, false, true, true, false);
				}
					
				// Closes the menu in every case, after any tutorial window has been opened.
				GameManager.Instance.CurrentPlayer.BottomBar.CloseCurrentMenu();
			}
			
			// Cancel is a blank hay button with the cross icon drawn over it, and it closes the
			// menu without buying.
			if(GUI.Button(new Rect(Screen.width/2 -buttonSize/2f -width*0.25f,height*1.15f,buttonSize,buttonSize),"",_HayButton))
			{
				MenuManager.Instance.ClicButton();
				GameManager.Instance.CurrentPlayer.BottomBar.CloseCurrentMenu();
			}
			GUI.DrawTexture(new Rect(Screen.width/2 -buttonSize/2f -width*0.25f,height*1.15f,buttonSize,buttonSize),GameManager.Instance.CommonAssets.CrossIcon );
			
		}
		
		// The fair emblem is drawn over the window's top edge in both visible states, but not at
		// -2.
		if(_currentAnimal >= -1)
		{
			float subBackgroundWidth=height*0.2f;
			GUI.DrawTexture(new Rect(Screen.width/2 - subBackgroundWidth/2f,y,subBackgroundWidth,subBackgroundWidth), _ingameAssets.FairTexture);
		}	
		
		// Cross Button
		if(_currentAnimal == -1)
		{
			// Close button for the carousel, centered on the window's bottom edge by shifting it
			// up by half its size.
			float buttonSize=Screen.height*10/100;
			Rect buttonRect = new Rect(Screen.width/2 -buttonSize/2f ,y+height - buttonSize*1f/2f,buttonSize,buttonSize);
			if(GUI.Button(buttonRect,"",_HayButton))
			{
				MenuManager.Instance.ClicButton();
				GameManager.Instance.CurrentPlayer.BottomBar.CloseCurrentMenu();
			}
			GUI.DrawTexture(buttonRect,GameManager.Instance.CommonAssets.CrossIcon );
		}
	}
	
	/// <summary>
	/// Returns false when buying nbAnimal more of the type at animalIndex needs a building the
	/// player lacks. Each checked index compares the owned count of its type plus nbAnimal with
	/// MaxAnimalWithoutBuilduing and fails only if the matching Buildings slot is empty: index 0
	/// uses slot 2, 1 uses slot 3, 2 uses slot 4, 3 uses slot 5, 4 uses slot 6, 6 uses slot 7, 5
	/// and 8 use slot 8, and 9 uses slot 9. Other indices skip this step. With a limit of 3 and
	/// three Compso owned, 3+1 &gt; 3 fails unless slot 2 is filled.
	/// </summary>
	private bool TestBuildingAnimal(int animalIndex,bool displayMessage = true, int nbAnimal = 1)
	{
		bool test = true;
		bool testCompoundMsg = false;
		string text=string.Empty;
		if(animalIndex == 0)
		{
			if(AnimalManager.Instance.animals.FindAll(delegate(Animal b) { return b.type == Animal.Type.Compso; }).Count+nbAnimal > GameManager.Instance.CurrentPlayer.MaxAnimalWithoutBuilduing[0]
			&& GameManager.Instance.CurrentPlayer.Inventory.Buildings[2] == null)
			{	
				test=false;
				text=LocalizationManager.Instance.GetString(LocalizationID.LANG_DIDACTICIAL_TOO_MANY_COMPSO);	
			}
		}
		
		if(animalIndex == 1)
		{
			if(AnimalManager.Instance.animals.FindAll(delegate(Animal b) { return b.type == Animal.Type.Pterano; }).Count+nbAnimal > GameManager.Instance.CurrentPlayer.MaxAnimalWithoutBuilduing[1]
				&& GameManager.Instance.CurrentPlayer.Inventory.Buildings[3] == null)
			{
				test=false;
				text=LocalizationManager.Instance.GetString(LocalizationID.LANG_DIDACTICIAL_TOO_MANY_PTERANO);		
			}
		}
		
		if(animalIndex == 2)
		{
			if(AnimalManager.Instance.animals.FindAll(delegate(Animal b) { return b.type == Animal.Type.Parasauro; }).Count+nbAnimal > GameManager.Instance.CurrentPlayer.MaxAnimalWithoutBuilduing[2]
				&& GameManager.Instance.CurrentPlayer.Inventory.Buildings[4] == null)
			{
				test=false;
				text=LocalizationManager.Instance.GetString(LocalizationID.LANG_DIDACTICIAL_TOO_MANY_PARASAURO);	
			}
		}
		
		if(animalIndex == 3)
		{
			if(AnimalManager.Instance.animals.FindAll(delegate(Animal b) { return b.type == Animal.Type.Velo; }).Count+nbAnimal > GameManager.Instance.CurrentPlayer.MaxAnimalWithoutBuilduing[3]
				&& GameManager.Instance.CurrentPlayer.Inventory.Buildings[5] == null)
			{
				test=false;
				text=LocalizationManager.Instance.GetString(LocalizationID.LANG_DIDACTICIAL_TOO_MANY_VELO);
			}
		}
		
		if(animalIndex == 4)
		{
			if(AnimalManager.Instance.animals.FindAll(delegate(Animal b) { return b.type == Animal.Type.Stego; }).Count+nbAnimal > GameManager.Instance.CurrentPlayer.MaxAnimalWithoutBuilduing[4]
				&& GameManager.Instance.CurrentPlayer.Inventory.Buildings[6] == null)
			{
				test=false;
				text=LocalizationManager.Instance.GetString(LocalizationID.LANG_DIDACTICIAL_TOO_MANY_STEGO);
			}
		}
		
		if(animalIndex == 6)
		{
			if(AnimalManager.Instance.animals.FindAll(delegate(Animal b) { return b.type == Animal.Type.Triceratops; }).Count+nbAnimal > GameManager.Instance.CurrentPlayer.MaxAnimalWithoutBuilduing[6]
				&& GameManager.Instance.CurrentPlayer.Inventory.Buildings[7] == null)
			{
				test=false;
				text=LocalizationManager.Instance.GetString(LocalizationID.LANG_DIDACTICIAL_TOO_MANY_TRICERATOPS);	
			}
		}
		
		if(animalIndex == 5)
		{
			if(AnimalManager.Instance.animals.FindAll(delegate(Animal b) { return b.type == Animal.Type.Plesio; }).Count+nbAnimal > GameManager.Instance.CurrentPlayer.MaxAnimalWithoutBuilduing[5]
				&& GameManager.Instance.CurrentPlayer.Inventory.Buildings[8] == null)
			{
				test=false;
				text=LocalizationManager.Instance.GetString(LocalizationID.LANG_DIDACTICIAL_TOO_MANY_PLESIO);	
			}
		}
		
		if(animalIndex == 8)
		{
			if(AnimalManager.Instance.animals.FindAll(delegate(Animal b) { return b.type == Animal.Type.Spino; }).Count+nbAnimal > GameManager.Instance.CurrentPlayer.MaxAnimalWithoutBuilduing[8]
				&& GameManager.Instance.CurrentPlayer.Inventory.Buildings[8] == null)
			{
				test=false;
				text=LocalizationManager.Instance.GetString(LocalizationID.LANG_DIDACTICIAL_TOO_MANY_SPINO);	
			}
		}
		
		if(animalIndex == 9)
		{
			if(AnimalManager.Instance.animals.FindAll(delegate(Animal b) { return b.type == Animal.Type.Trex; }).Count+nbAnimal > GameManager.Instance.CurrentPlayer.MaxAnimalWithoutBuilduing[9]
				&& GameManager.Instance.CurrentPlayer.Inventory.Buildings[9] == null)
			{
				test=false;
				text=LocalizationManager.Instance.GetString(LocalizationID.LANG_DIDACTICIAL_TOO_MANY_TYRANNO);	
			}
		}
		
		//Specific case for general farm warning
		if(AnimalManager.Instance.animals.Count >= GameManager.Instance.CurrentPlayer.MaxAnimalWithoutThrough
			&& GameManager.Instance.CurrentPlayer.Inventory.Buildings[0] == null)
		{
			test=false;
			text=LocalizationManager.Instance.GetString(LocalizationID.LANG_ALL_WARN_ABREUV_MESS);
			testCompoundMsg=true;
		}
		
		// The checks run the same way whether or not a message is wanted. The window is skipped
		// while the intro tutorial plays, and the result is returned either way.
		if(test == false && displayMessage == true && MenuManager.Instance.IsplayingIntroTuto == false)
		{
			// The building index chosen here is captured by the click handler, which opens the
			// market menu at that building; -1 is passed for the general case.
			int indexBuilding=AnimalManager.Instance.NumberBuildingAnimal(animalIndex);
			
			if(testCompoundMsg==true)
			{
				indexBuilding=AnimalManager.Instance.NumberBuildingAnimal(-1);
			}
			
			GameManager.Instance.CurrentPlayer.BottomBar.CloseCurrentMenu();
			TutorialWindow tW = MenuManager.Instance.OpenTutorialWindow(text,	0.0f,	true,	2,	false,	true,	true,	false	);
			// The handler is attached only when a window was actually returned.
			if(tW != null)
			{
				tW.Clicked += delegate(bool a) { 	GameManager.Instance.CurrentPlayer.BottomBar.OpenMenu((int)BOTTOMMENU.MARKET, indexBuilding, true);	};
			}
		}
		return test;
	}
	
	/// <summary>
	/// Dialog callback for a sale. On yes it applies XP, updates the sale statistics, removes the
	/// animal and pays the player; on either answer it clears the pending index and price so the
	/// Sell buttons return.
	/// </summary>
	void onSellConfirmation(bool answer, string text)
	{
		if(answer == true)
		{
			if (	AnimalManager.Instance.animals[_indexAnimalSell].type==Animal.Type.Pterano 
				||	AnimalManager.Instance.animals[_indexAnimalSell].type==Animal.Type.Plesio 
				|| 	AnimalManager.Instance.animals[_indexAnimalSell ].type==Animal.Type.Triceratops 
				|| 	AnimalManager.Instance.animals[_indexAnimalSell ].type==Animal.Type.Spino
				|| 	AnimalManager.Instance.animals[_indexAnimalSell ].type==Animal.Type.Trex) 
			{
				// Selling an upgraded animal of these types awards XP: 5 at level 2, 10 at level
				// 3, and none at level 1.
				if (AnimalManager.Instance.animals[_indexAnimalSell].UpgradeLevel==2)
				{
					GameManager.Instance.CurrentPlayer.AddXP(5);
				}
				 
				else if (AnimalManager.Instance.animals[_indexAnimalSell].UpgradeLevel==3)
				{
					GameManager.Instance.CurrentPlayer.AddXP(10);
				}
			}
			
			// Every sale is counted by type, and level-3 sales of upgradable types are also
			// counted separately.
			AnimalManager.Instance.animalsSold[(int)AnimalManager.Instance.animals[_indexAnimalSell].type]+=1;
		   	if (AnimalManager.Instance.animals[_indexAnimalSell].UpgradeLevel==3) {
				if (	AnimalManager.Instance.animals[_indexAnimalSell].type==Animal.Type.Pterano 
					||	AnimalManager.Instance.animals[_indexAnimalSell].type==Animal.Type.Plesio 
					|| 	AnimalManager.Instance.animals[_indexAnimalSell ].type==Animal.Type.Triceratops 
					|| 	AnimalManager.Instance.animals[_indexAnimalSell ].type==Animal.Type.Spino
					|| 	AnimalManager.Instance.animals[_indexAnimalSell ].type==Animal.Type.Trex) {
					AnimalManager.Instance.animalsSoldLevel3[(int)AnimalManager.Instance.animals[_indexAnimalSell ].type]+=1;
				}
			}
			
	
			// Both the effects and the removal read the animal from the list through
			// _indexAnimalSell, so that index must still point at the animal chosen when Sell was
			// clicked.
			AnimalManager.Instance.animals[_indexAnimalSell]._animalFx.DestroyAllFX();
			AnimalManager.Instance.AnimalLeave(AnimalManager.Instance.animals[_indexAnimalSell]);
			GameManager.Instance.CurrentPlayer.ChangeMoney(_soldPrice);
			
			animalTypeIndex--;
			// With three or fewer animals, the carousel is reset to its first position.
			if(animalNormalNumber <=3)
			{
				_navigationIndex = 0;
			}
			
			MenuManager.Instance.BuySound();
		}
		// Reached for both answers, so a declined sale also re-enables selling.
		_indexAnimalSell = -1;
		
		_soldPrice = 0;
	}
}
