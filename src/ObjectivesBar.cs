/*
 * Shows a column of icons on the left of the screen, one per active objective, using the
 * Objectives component on the same GameObject. Clicking an icon pauses the game and opens an
 * objective dialog filled with that objective's stats. Update packs the active slots on each
 * frame, and OnGUI draws from that packed list.
 */
using UnityEngine;

public class ObjectivesBar : MonoBehaviour
{
	private GUIStyle[] _activeObjective;
	private GUIStyle[] _displayIconObjective;
	private int[] numberObj = new int[3] {-1, -1, -1};
	
	private GUISkin _skin;
	private Objectives myObj;
	int NbIconDisplay;
	
	void Start()
	{
		IngameAssets assets = GameManager.Instance.CurrentPlayer.IngameAssets;
		myObj = gameObject.GetComponent<Objectives>();
		
		_skin = assets.ObjectiveSkin;
		_activeObjective = new GUIStyle[]{
			_skin.GetStyle("AnimalSkin"),
			_skin.GetStyle("ConstructionSkin"),
			_skin.GetStyle("ProductionSkin")
		};
		
		_displayIconObjective =new GUIStyle[3]; 
	}
	
	void Update()
	{
		NbIconDisplay = 0;
		// Skips -1 slots and moves the rest to the front. For example, activeObjectives {-1, 5, 2}
		// gives Construction with 5 and Production with 2, with NbIconDisplay = 2. Entries past
		// NbIconDisplay keep older values but are never read.
		for(int i =0; i< myObj.activeObjectives.Length; i++)
		{
			if(myObj.activeObjectives[i] != -1)
			{
				_displayIconObjective[NbIconDisplay] = _activeObjective[i];
				numberObj[NbIconDisplay] = myObj.activeObjectives[i];
				NbIconDisplay++;
			}
		}
	}
	
	void OnGUI()
	{
		if(GameManager.Instance.DidacticielDisplay)
		{
			return;
		}
		
		GUI.depth = 3;
		float heightScreen = Screen.height/2;
		float heightButton = heightScreen /5;
		float widthButton = heightButton /2;
		float heightButtons = 0;
		
		
		if(NbIconDisplay != 0)
		{
			// Centres the column on mid-screen. At 1000 pixels heightButton is 100, so two icons
			// start at 500 - 100 - 33.3 = 366.7 and are spaced 133.3 apart.
			heightButtons = heightScreen - (heightButton) * NbIconDisplay /2 - (heightButton /3) * NbIconDisplay /2;
			
			for(int i=0; i < NbIconDisplay; i++)
			{
				// Clicks are ignored while the game is paused.
				if(GUI.Button(new Rect(widthButton, heightButtons + ( heightButton + heightButton/ 3)*i, heightButton, heightButton),string.Empty, _displayIconObjective[i]) && !GameManager.Instance.IsPaused)
				{
					MenuManager.Instance.ClicButton();
					
					System.Collections.Generic.List<string> str = myObj.currentObjectiveStat(numberObj[i]);
					
					GameManager.Instance.IsPaused = true;
					ObjectifsWindow w = MenuManager.Instance.OpenObjectiveDialog(
						LocalizationManager.Instance.GetString(Datas.BonusDescriptions[numberObj[i]]),
					    str[0], 
					    str[1], 
					    str[2], 
					    str[3], 
					    str[4], 
					    str[5], 
					    myObj.currentObjectiveIcon(numberObj[i]),
						false,
					    myObj.IsBonus(numberObj[i]),
					    false,
					    myObj.OpenMenuToBuy(numberObj[i])[0],
					    myObj.OpenMenuToBuy(numberObj[i])[1]
					);
					w.YesNoButtonClicked += new ObjectifsWindow.YesNoButtonClickedHandler(GameManager.Instance.onConfirmation);
				}
			}
		}
	}
}
