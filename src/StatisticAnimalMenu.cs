/*
 * Shows a paused, scrollable table of the player's animals with food, cleanliness and happiness
 * gauges, and lets the player jump the camera to one of them. Start raises the pause-menu flag and
 * caches textures and font-scaled styles. OnGUI then lays everything out from the current screen
 * height on every call, so the panel rescales with the window and reads animal values live from
 * AnimalManager. The close button, a click outside the panel and a row's magnifier button each
 * clear the pause flags and destroy this component, which ends the menu.
 */
using UnityEngine;

public class StatisticAnimalMenu : MonoBehaviour
{
	private Texture _itemBackground;
	private Texture _happy;
	private Texture _clean ;
	private Texture _food;
	private Texture _size;
	/// <summary>
	/// Kept across OnGUI calls so the scroll offset survives from frame to frame; BeginScrollView
	/// returns the updated value.
	/// </summary>
	private Vector2 _scrollPosition = Vector2.zero;
	private Texture _backgroundTexture;
	private GUISkin _skin;
	private IngameAssets _ingameAssets;

	private GUIStyle _StatisticLabelStyle;
	private GUIStyle _StatisticLabelTable;
	private GUIStyle _HayButtonStyle;
	private GUIStyle _Titles;
	
	void Start ()
	{
		// Raised before anything is drawn; _quit and the magnifier button lower it again, so each
		// way out of the menu clears it.
		GameManager.Instance.IsPauseMenuOpened = true;
		_ingameAssets = GameManager.Instance.CurrentPlayer.IngameAssets;
		_backgroundTexture = _ingameAssets.IngameMenuBack[0];
		_itemBackground = _ingameAssets.IngameMenuItemBack;
		_happy = _ingameAssets.IconMoodHappy;
		_clean = _ingameAssets.CleanAnimalAlone;
		_food = _ingameAssets.FeedTexture;
		_size = _ingameAssets.IconAnimalSize;
		CommonAssets commonAssets=GameManager.Instance.CommonAssets;
		_skin=commonAssets.CommonMenuSkin;
		
		string season=Datas.Seasons.Dry.ToString();
		// Font sizes are fractions of the same 70% panel height OnGUI uses, e.g. a 1000-pixel
		// screen gives height 700 and a row label size of 700/31 = 22 after integer division.
		int height = Screen.height * 7 / 10;
		
		_StatisticLabelStyle = LocalizationManager.Instance.AdaptFont(_skin.GetStyle("StatisticLabel"),height / 31);
		_StatisticLabelTable = LocalizationManager.Instance.AdaptFont(_skin.GetStyle("StatisticLabelTable"),height * 1 / 34);
		// The close button style is looked up as HayButton followed by the Dry season name, so the
		// skin must contain a style with that exact name.
		_HayButtonStyle = LocalizationManager.Instance.AdaptFont(_skin.GetStyle("HayButton"+season),height*1 / 15);
		_Titles = LocalizationManager.Instance.AdaptFont(_skin.GetStyle("Titles"),height * 1 / 18);
	}
	
	// Update is called once per frames
	void Update ()
	{

	}

	void OnGUI ()
	{
		// Panel size follows screen height with a 1470:915 aspect widened by 1.1; for a 1000-pixel
		// screen height is 700 and width is (int)(1124 * 1.1f) = 1236, since 700*1470/915 divides
		// as integers first.
		int height = Screen.height * 7 / 10;
		int width = (int)(height * 1470 / 915 *1.1f);
		
		// Top offset of the panel, 16% of screen height (160 on a 1000-pixel screen); the close
		// button position reuses it.
		float decalage = (Screen.height * 0.16f);
		
		Rect rect = new Rect((Screen.width - width) / 2, decalage,
		                     width, height);
		// Inner background inset by width/15 on the left and height/10 on top and shrunk by twice
		// those insets, so it sits centred in the frame.
		Rect rectFond = new Rect(rect.xMin + width / 15, decalage +
		                         height / 10, width -
		                         width / 7.5f, height - height / 5);

		GUI.DrawTexture (rect, _backgroundTexture);
		GUI.DrawTexture (rectFond, _itemBackground);
				
		GUI.skin = _skin;
		rect = new Rect((Screen.width - width) / 2, decalage,
		                    width, height);
		// Everything until the matching EndGroup is positioned relative to the panel's top-left
		// corner.
		GUI.BeginGroup(rect);
		int wWidth=5*width/6;
		int wHeight=5*height/7;
		Rect screenTitle=new Rect(width/10,height/9,wWidth,height/8);
		string title;
		// Names longer than 15 characters are cut to their first 15 before being placed into the
		// localized title format.
		if(GameManager.Instance.CurrentPlayer.PlayerName.Length>15)
			title=string.Format(LocalizationManager.Instance.GetString(LocalizationID.LANG_STATISTIC_TITLE_ANIMAL), 
			                                GameManager.Instance.CurrentPlayer.PlayerName.Substring(0,15));
		else
			title=string.Format(LocalizationManager.Instance.GetString(LocalizationID.LANG_STATISTIC_TITLE_ANIMAL), 
			                                GameManager.Instance.CurrentPlayer.PlayerName);
		GUI.Label(screenTitle,title,_Titles);
		// With no animals only the title, close button and outside-click handling remain; header
		// and scroll view are skipped.
		if(AnimalManager.Instance.animals.Count!=0)
		{
			
			Rect wRect=new Rect(wWidth/9f, height/6, wWidth, wHeight-wHeight/9);
			GUI.BeginGroup(wRect);
			GUILayout.BeginArea(new Rect(0,height/15, wRect.width*95/100, wRect.height-height/11));
			GUILayout.BeginHorizontal();
			// Header row: two blank cells, then the size, food, cleanliness and happiness icons,
			// each width reduced by wRect.width/100.
			GUILayout.Label(string.Empty, _StatisticLabelStyle, GUILayout.Height(height/15), GUILayout.Width(wRect.width / 5.7f-wRect.width / 100f));
			GUILayout.Label(string.Empty, _StatisticLabelStyle, GUILayout.Height(height/15), GUILayout.Width(wRect.width / 7f-wRect.width / 100f));
			GUILayout.Label(_size, _StatisticLabelStyle, GUILayout.Height(height/15),GUILayout.Width(wRect.width / 9f-wRect.width / 100f));
			GUILayout.Label(_food, _StatisticLabelStyle, GUILayout.Height(height/15), GUILayout.Width(wRect.width / 11.2f-wRect.width / 100f));
			GUILayout.Label(_clean, _StatisticLabelStyle, GUILayout.Height(height/15), GUILayout.Width(wRect.width / 3.7f-wRect.width / 100f));
			GUILayout.Label(_happy, _StatisticLabelStyle, GUILayout.Height(height/15), GUILayout.Width(wRect.width / 20.7f-wRect.width / 100f));
			GUILayout.EndHorizontal();
			GUILayout.Space(height/45);
			
			_scrollPosition=GUILayout.BeginScrollView(_scrollPosition);
			// Gauge columns are intervalIcon4 apart, so the food, cleanliness and happiness gauges
			// start at 2, 3 and 4 intervals plus decal from the scroll content's left edge.
			float jaugeWidth = wRect.width / 5.8f-wRect.width / 50f;
			float decal = wRect.width / 30;
			float offsetJauge = height / 150;
			float hauteurJauge = height / 14;
			float intervalIcon4 = wRect.width / 5.8f-wRect.width / 100f;
			
			// Each row is sizeIcon tall (height/8 in integers, so 87 for height 700); gauges and
			// icons are placed at count * sizeIcon, which lines up with the GUILayout rows only
			// while every row keeps that height.
			float sizeIcon = height / 8;
			// Starts at -1 and rises only for shown animals, so skipped animals leave no vertical
			// gap.
			int count = -1;
			float j = 0;
			for (int i = 0; i < AnimalManager.Instance.animals.Count; i++)
			{
				if(!AnimalManager.Instance.animals[i].IsAnimalBonusInactive)
				{
					count++;
					GUI.DrawTexture(new Rect(2 * intervalIcon4 + decal,
					                         sizeIcon / 4 + count *
					                         sizeIcon + offsetJauge + j,
					                         jaugeWidth, hauteurJauge),
					                _ingameAssets.AnimalJaugesEmpty);
					
					// The group is only the food fraction of the gauge wide and clips the
					// full-width fill drawn inside it; food 50 shows the left half.
					GUI.BeginGroup(new Rect(2 * intervalIcon4 + decal,
					                        sizeIcon / 4 + count *
					                        sizeIcon + offsetJauge + j,
					                        jaugeWidth * AnimalManager.Instance.animals[i].food / 100f,
					                        hauteurJauge));
					
					// Values above 20 use the normal fill; 20 and below switch to red, so exactly
					// 20 already shows red.
					if (AnimalManager.Instance.animals[i].food > 20)
						GUI.DrawTexture(new Rect(0, 0, jaugeWidth, hauteurJauge),
						                _ingameAssets.AnimalJaugesFoodFull);
					else
						GUI.DrawTexture(new Rect(0, 0, jaugeWidth, hauteurJauge),
						                _ingameAssets.JaugeRedFull);
					GUI.EndGroup();
					
					GUI.DrawTexture(new Rect(3 * intervalIcon4 + decal,
					                         sizeIcon / 4 + count *
					                         sizeIcon + offsetJauge + j,
					                         jaugeWidth, hauteurJauge),
					                _ingameAssets.AnimalJaugesEmpty);
					
					// Same clipping scheme for cleanliness, with the yellow fill above 20.
					GUI.BeginGroup(new Rect(3 * intervalIcon4 + decal,
					                        sizeIcon / 4 + count *
					                        sizeIcon + offsetJauge + j,
					                        jaugeWidth *
					                        AnimalManager.Instance.animals[i].clean / 100f,
					                        hauteurJauge));
					
					if (AnimalManager.Instance.animals[i].clean > 20)
						GUI.DrawTexture(new Rect(0, 0, jaugeWidth, hauteurJauge),
						                _ingameAssets.JaugeYellowFull);
					else
						GUI.DrawTexture(new Rect(0, 0, jaugeWidth, hauteurJauge),
						                _ingameAssets.JaugeRedFull);
					GUI.EndGroup();
					
					GUI.DrawTexture(new Rect(4 * intervalIcon4 + decal,
					                         sizeIcon / 4 + count *
					                         sizeIcon + offsetJauge + j,
					                         jaugeWidth, hauteurJauge),
					                _ingameAssets.AnimalJaugesEmpty);
					
					GUI.BeginGroup(new Rect(4 * intervalIcon4 + decal,
					                        sizeIcon / 4 + count *
					                        sizeIcon + offsetJauge + j,
					                        jaugeWidth *
					                        AnimalManager.Instance.animals[i].happiness / 100f,
					                        hauteurJauge));
					
					if (AnimalManager.Instance.animals[i].happiness > 20)
						GUI.DrawTexture(new Rect(0, 0, jaugeWidth, hauteurJauge),
						                _ingameAssets.AnimalJaugesHappinessFull);
					else
						GUI.DrawTexture(new Rect(0, 0, jaugeWidth, hauteurJauge),
						                _ingameAssets.JaugeRedFull);
					GUI.EndGroup();
					
					// Icon picked from the animal's Icon array by its Color index, drawn without
					// the sizeIcon/4 offset the gauges use.
					GUI.DrawTexture(new Rect(sizeIcon / 5, count * sizeIcon + offsetJauge + j,
					                         sizeIcon, sizeIcon),
					                AnimalManager.Instance.animals[i].Icon[AnimalManager.Instance.animals[i].Color]);
					
					GUILayout.BeginHorizontal ();
					GUILayout.Space(wRect.width/10);
					GUILayout.Label(AnimalManager.Instance.animals[i].name, _StatisticLabelStyle, GUILayout.Height(sizeIcon), GUILayout.Width(wRect.width / 5-wRect.width / 100f));
					GUILayout.Label(AnimalManager.Instance.animals[i].UpgradeLevel.ToString(), _StatisticLabelStyle, GUILayout.Height(sizeIcon), GUILayout.Width(wRect.width / 11-wRect.width / 100f));
					GUILayout.Label(AnimalManager.Instance.animals[i].food+"%", _StatisticLabelTable, GUILayout.Height(sizeIcon), GUILayout.Width(jaugeWidth*0.9f));
					GUILayout.Label((int)AnimalManager.Instance.animals[i].clean+"%", _StatisticLabelTable, GUILayout.Height(sizeIcon), GUILayout.Width(jaugeWidth*1.2f));
					GUILayout.Space(jaugeWidth*0.2f);
					GUILayout.Label((AnimalManager.Instance.animals[i].happiness)+"%", _StatisticLabelTable, GUILayout.Height(sizeIcon), GUILayout.Width(jaugeWidth*0.65f));
					
					GUILayout.BeginVertical (GUILayout.Height(sizeIcon));
					GUILayout.Space(sizeIcon*1/5);
					// Unpauses the game, focuses the main camera's CameraController on this
					// animal, points the AnimalSwitcher at its list index and closes the menu.
					if (GUILayout.Button(string.Empty, _skin.GetStyle("LoupeButton"),GUILayout.Height(sizeIcon*3/4),GUILayout.Width(sizeIcon*3/4))) 
					{
						MenuManager.Instance.ClicButton();
						GameManager.Instance.IsPauseMenuOpened=false;
						GameManager.Instance.IsPaused=false;
						GameManager.Instance.IsPauseMenuOpened=false;
						Camera.main.GetComponent<CameraController>().Focus(AnimalManager.Instance.animals[i].transform.position);
						// FindIndex matches by reference and returns the first match, which is i
						// unless the same animal appears earlier in the list.
						GameManager.Instance.CurrentPlayer.AnimalSwitcher._navigationIndex = AnimalManager.Instance.animals.FindIndex(b=>b==AnimalManager.Instance.animals[i]);
						// Destroy takes effect after the current frame, so this OnGUI call still
						// finishes and its Begin/End calls stay balanced.
						Destroy(this);
					}
					GUILayout.EndVertical ();
					GUILayout.EndHorizontal();
				}
			}
			GUILayout.EndScrollView();
			
			
			GUILayout.EndArea();
			GUI.EndGroup();
		}		
		GUI.EndGroup();
		// Close button is a square 11% of screen height, centred horizontally and straddling a
		// line height/10 above the panel's bottom.
		float height2 = Screen.height * 11 / 100;
		
		Rect buttonRect= new Rect(Screen.width / 2 -height2 / 2, decalage +
		                          height - height / 10 - height2 / 2, height2, height2);
		if (GUI.Button(buttonRect,string.Empty,_HayButtonStyle))
		{
			MenuManager.Instance.ClicButton();
			_quit();
		}
		// Drawn after the button so the cross appears on top of it.
		GUI.DrawTexture(buttonRect, GameManager.Instance.CommonAssets.CrossIcon);		
		
		// rect still holds the panel's screen rectangle, so any mouse press outside the panel
		// closes the menu.
		_checkOutsideClick(Event.current, rect);
	}
	
	/// <summary>
	/// Shared exit: clears both pause flags and removes this component, which stops its further
	/// OnGUI calls.
	/// </summary>
	void _quit()
	{
		GameManager.Instance.IsPaused = false;
		GameManager.Instance.IsPauseMenuOpened = false;
		Destroy(this);
	}

	void _checkOutsideClick(Event e, Rect rect)
	{
		if (e.type == EventType.MouseDown && rect.Contains(e.mousePosition) == false)
			_quit();
	}
}
