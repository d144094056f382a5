/*
 * Shows a paused summary panel of the farm: the in-game date, level, XP, animal count, harvested
 * product total and animals sold. Start raises the pause-menu flag, builds font-scaled styles and
 * sums the product and sold-animal lists once, so those two totals stay fixed while the panel is
 * open. OnGUI rebuilds the layout from screen height on every call and reads the date and other
 * figures live. The close button or a click outside the panel clears the pause flags and destroys
 * the component.
 */
using UnityEngine;
using System;
using System.Globalization;

public class StatisticFarmMenu : MonoBehaviour
{
	private Texture _itemBackground;
	/// <summary>
	/// Summed once in Start; both totals start at 0, so empty lists show 0.
	/// </summary>
	private int _totalProduct;
	private int _totalAnimalSold;
	private Texture _backgroundTexture;
	private GUISkin _skin;
	private IngameAssets _ingameAssets;

	private GUIStyle _StatisticLabelStyle;
	private GUIStyle _StatisticLabelItalic;
	private GUIStyle _HayButtonStyle;
	private GUIStyle _Titles;
	
	void Start ()
	{
		GameManager.Instance.IsPauseMenuOpened = true;
		_ingameAssets = GameManager.Instance.CurrentPlayer.IngameAssets;
		_backgroundTexture = _ingameAssets.IngameMenuBack[0];
		_itemBackground = _ingameAssets.IngameMenuItemBack;
		CommonAssets commonAssets=GameManager.Instance.CommonAssets;
		_skin=commonAssets.CommonMenuSkin;
		
		string season=Datas.Seasons.Dry.ToString();
		int height = Screen.height * 7 / 10;
		
		// Sizes derive from 70% of screen height, e.g. 700/23 = 30 for a 1000-pixel screen.
		_StatisticLabelStyle = LocalizationManager.Instance.AdaptFont(_skin.GetStyle("StatisticLabel"),height / 23);
		_StatisticLabelItalic = LocalizationManager.Instance.AdaptFont(_skin.GetStyle("StatisticLabelItalic"),height * 1 / 24);
		_StatisticLabelItalic.alignment = TextAnchor.MiddleCenter;
		_HayButtonStyle = LocalizationManager.Instance.AdaptFont(_skin.GetStyle("HayButton"+season),height*1 / 15);
		_Titles = LocalizationManager.Instance.AdaptFont(_skin.GetStyle("Titles"),height * 1 / 18);

		for (int i = 0; i < GameManager.Instance.CurrentPlayer.ProductionRecolted.Count; i++)
			_totalProduct+=GameManager.Instance.CurrentPlayer.ProductionRecolted[i];	
		for (int i = 0; i < AnimalManager.Instance.animalsSold.Count; i++)
			_totalAnimalSold+=AnimalManager.Instance.animalsSold[i];	
	}
	
	// Update is called once per frames
	void Update ()
	{

	}

	void OnGUI ()
	{
		// Half the screen height with a 1470:915 aspect, e.g. height 500 and width 500*1470/915 =
		// 803 in integer arithmetic.
		int height = Screen.height * 5 / 10;
		int width = height * 1470 / 915;
		
		float decalage = (Screen.height * 0.2f);
		
		Rect rect = new Rect((Screen.width - width) / 2, decalage,
		                     width, height);
		Rect rectFond = new Rect(rect.xMin + width / 10, decalage +
		                         height / 10, width -
		                         width / 5, height - height / 5);
		
		GUI.DrawTexture (rect, _backgroundTexture);
		GUI.DrawTexture (rectFond, _itemBackground);
				
		GUI.skin = _skin;
		rect = new Rect((Screen.width - width) / 2, decalage,
		                width, height);
		GUI.BeginGroup(rect);
		int wWidth=4*width/5;
		int wHeight=5*height/7;
		_skin.GetStyle ("StatisticLabel").alignment = TextAnchor.MiddleCenter;
		// Inner group offset by a tenth of the panel each way; every label rect below is relative
		// to it.
		Rect wScreenRect=new Rect (width/10, height/10,wWidth,wHeight);
		GUI.BeginGroup(wScreenRect);
		if(GameManager.Instance.CurrentPlayer.PlayerName.Length>15)
			GUI.Label(new Rect(0,0,wWidth,height / 6), string.Format(LocalizationManager.Instance.GetString(LocalizationID.LANG_STATISTIC_TITLE_FARM), 
			                                GameManager.Instance.CurrentPlayer.PlayerName.Substring(0,15)),_Titles);
		else
			GUI.Label(new Rect(0,0,wWidth,height / 6), string.Format(LocalizationManager.Instance.GetString(LocalizationID.LANG_STATISTIC_TITLE_FARM), 
			                                GameManager.Instance.CurrentPlayer.PlayerName),_Titles);


		// Built from the stored hour, minute and second fields; DateTime throws if any field is
		// out of range, so they must hold valid values even when the branch below replaces this
		// date.
		DateTime date=new DateTime(GameManager.Instance.CurrentPlayer.currentYear,GameManager.Instance.CurrentPlayer.currentMonth,GameManager.Instance.CurrentPlayer.currentDay,(int)GameManager.Instance.CurrentPlayer.currentHour, GameManager.Instance.CurrentPlayer.currentMinutes, GameManager.Instance.CurrentPlayer.currentSeconds);
		// Without real time, currentHour is read as fractional hours: 13.75 gives hour 13, minutes
		// (int)(0.75*60) = 45 and seconds 0 from the remainder.
		if(GameManager.Instance.CurrentPlayer.RealTime==false)
		{
			int hour=(int)GameManager.Instance.CurrentPlayer.currentHour;
			int mt=(int)((GameManager.Instance.CurrentPlayer.currentHour-hour)*60);
			int sec=(int)(((GameManager.Instance.CurrentPlayer.currentHour-hour)-((float)mt/60f))*3600);

			date=new DateTime(GameManager.Instance.CurrentPlayer.currentYear,GameManager.Instance.CurrentPlayer.currentMonth,GameManager.Instance.CurrentPlayer.currentDay,hour, mt, sec);
		}

		// Date formatting culture follows the UI language, with en-US for any language not listed.
		CultureInfo myCI=new CultureInfo("en-US");
		if(LocalizationManager.Instance.CurrentLanguage==LocalizationManager.Language.French)
			myCI=new CultureInfo("fr-FR");
		else if(LocalizationManager.Instance.CurrentLanguage==LocalizationManager.Language.German)
			myCI=new CultureInfo("de-DE");
		else if(LocalizationManager.Instance.CurrentLanguage==LocalizationManager.Language.Italian)
			myCI=new CultureInfo("it-IT");
		else if(LocalizationManager.Instance.CurrentLanguage==LocalizationManager.Language.Spanish)
			myCI=new CultureInfo("es-ES");
		
		// Rows are height/10 tall at 1.1 to 6.1 tenths of the panel height, so they stack without
		// overlap.
		GUI.Label(new Rect(wWidth/20, 0 * height / 10 + 1.1f * height / 10, 
		                   wWidth - wWidth / 10,height / 10), date.ToString(myCI),_StatisticLabelItalic);
		// The shown level is currentXPLevel minus one.
		GUI.Label(new Rect(wWidth/20, 0 * height / 10 + 2.1f * height / 10, 
		                   wWidth - wWidth / 10,height / 10), LocalizationManager.Instance.GetString(LocalizationID.LANG_STATISTIC_LEVEL)+": "+(GameManager.Instance.CurrentPlayer.currentXPLevel-1),_StatisticLabelStyle);
		GUI.Label(new Rect(wWidth/20, 0 * height / 10 + 3.1f * height / 10, 
		                   wWidth - wWidth / 10,height / 10), LocalizationManager.Instance.GetString(LocalizationID.LANG_STATISTIC_XP)+": "+GameManager.Instance.CurrentPlayer.XP,_StatisticLabelStyle);
		GUI.Label(new Rect(wWidth/20, 0 * height / 10 + 4.1f * height / 10, 
		                   wWidth - wWidth / 10,height / 10), LocalizationManager.Instance.GetString(LocalizationID.LANG_STATISTIC_ANIMAL_NUMBER)+": "+AnimalManager.Instance.animals.Count,_StatisticLabelStyle);
		GUI.Label(new Rect(wWidth/20, 0 * height / 10 + 5.1f * height / 10, 
		                   wWidth - wWidth / 10,height / 10), LocalizationManager.Instance.GetString(LocalizationID.LANG_STATISTIC_PRODUCT_NUMBER)+": "+_totalProduct,_StatisticLabelStyle);
		GUI.Label(new Rect(wWidth/20, 0 * height / 10 + 6.1f * height / 10, 
		                   wWidth - wWidth / 10,height / 10), LocalizationManager.Instance.GetString(LocalizationID.LANG_STATISTIC_ANIMAL_SOLD)+": "+_totalAnimalSold,_StatisticLabelStyle);

		
		GUI.EndGroup();
		GUI.EndGroup();
		float height2 = Screen.height * 11 / 100;
		
		Rect buttonRect= new Rect(Screen.width / 2 -height2 / 2, decalage +
		                          height - height / 10 - height2 / 2, height2, height2);
		if (GUI.Button(buttonRect,string.Empty,_HayButtonStyle))
		{
			MenuManager.Instance.ClicButton();
			_quit();
		}
		GUI.DrawTexture(buttonRect, GameManager.Instance.CommonAssets.CrossIcon);		
		
		// Any mouse press outside the panel rectangle closes the menu.
		_checkOutsideClick(Event.current, rect);
	}
	
	/// <summary>
	/// Clears both pause flags and removes this component, ending its OnGUI calls.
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
