/*
 * Shows a panel above the selected animal with its name and two bars, food and happiness, drawn
 * with Unity's immediate-mode GUI. Update eases the shown bar values toward the animal's real food
 * and happiness, snapping them when the selection changes. OnGUI draws the bars from those eased
 * values, read as 0 to 100 percentages. While the public isFullDisplay flag is set, the food bar
 * is drawn full and pulsing, and OnGUI clears the flag after about a second.
 */
using UnityEngine;

public class AnimalJauges : MonoBehaviour {
	
	
	public bool isFullDisplay;
	
	public int Depth = 101;
	public Vector2 screenPos = new Vector2();
	
	//size
	private float _guiRatioWidth;
	private float _guiRatioHeight;
	private float fullTime;
	
	public IngameAssets IngameAssets;
	protected GUISkin _skin = null;
	private GUIStyle _labelStyle;
	
	private Animal currentAnimal;
	private float foodValue;
	private float happinessValue;
	private float timeFullDisplayTotal = 1;

	// Use this for initialization
	void Start ()
	{
		// Panel is a fifth of screen height tall with its background's 390:167 aspect, e.g. 216 by
		// about 504 px on a 1080-pixel-high screen.
		_guiRatioHeight = 0.2f * Screen.height;
		_guiRatioWidth = _guiRatioHeight*390f/167f;
		_skin = IngameAssets.TopBarSkin;
		// Font size uses integer division: 36 on a 1080-pixel-high screen.
		_labelStyle = LocalizationManager.Instance.AdaptFont( _skin.label, Screen.height /30);
		
	}

	public void Update() {
		if( AnimalManager.Instance.SelectedAnimal != null ) { 
			// New selection: snap to its values instead of animating from the previous animal's,
			// and cancel any pulse.
			if( currentAnimal != AnimalManager.Instance.SelectedAnimal ) {
				foodValue = AnimalManager.Instance.SelectedAnimal.food;
				happinessValue = AnimalManager.Instance.SelectedAnimal.happiness;
				currentAnimal = AnimalManager.Instance.SelectedAnimal;
				isFullDisplay = false;
			} else {
				if( foodValue != AnimalManager.Instance.SelectedAnimal.food) {
					if( foodValue > AnimalManager.Instance.SelectedAnimal.food ) {
						// A fall is proportional to the displayed value, a rise to the target, so a
						// value of 0 rises too. The clamp stops overshoot past the target.
						foodValue -= foodValue*Time.deltaTime;
						if( foodValue < AnimalManager.Instance.SelectedAnimal.food ) {
							foodValue = AnimalManager.Instance.SelectedAnimal.food;
						}
					} else {
						// From 0 toward a target of 50 this takes about one second, whatever the
						// target.
						foodValue += AnimalManager.Instance.SelectedAnimal.food*Time.deltaTime;
						if( foodValue > AnimalManager.Instance.SelectedAnimal.food ) {
							foodValue = AnimalManager.Instance.SelectedAnimal.food;
						}
					}
				}
				if( happinessValue != AnimalManager.Instance.SelectedAnimal.happiness) {
					if( happinessValue > AnimalManager.Instance.SelectedAnimal.happiness ) {
						// Happiness uses the same easing as food.
						happinessValue -= happinessValue*Time.deltaTime;
						if( happinessValue < AnimalManager.Instance.SelectedAnimal.happiness ) {
							happinessValue = AnimalManager.Instance.SelectedAnimal.happiness;
						}
					} else {
						happinessValue += AnimalManager.Instance.SelectedAnimal.happiness*Time.deltaTime;
						if( happinessValue > AnimalManager.Instance.SelectedAnimal.happiness ) {
							happinessValue = AnimalManager.Instance.SelectedAnimal.happiness;
						}
					}
				}
				// fullTime only advances during a pulse; OnGUI resets it when the pulse ends.
				if( isFullDisplay ) {
					fullTime += Time.deltaTime;
				}
			}
		}
	}

	void OnGUI ()
	{
		if(GameManager.Instance.DidacticielDisplay)
		{
			return;
		}
		
		GUI.depth = Depth;
		
		if( AnimalManager.Instance.SelectedAnimal == null ) {
			return;
		}
		
		var controler = AnimalManager.Instance.SelectedAnimal.GetComponent<SphereCollider>();
		var worldPos = controler.transform.position;
		// Same anchor as the animal icons: six collider radii above the centre.
		worldPos.y += controler.radius * 6;
		var screenPoint = Camera.mainCamera.WorldToScreenPoint(worldPos);
		
		// Panel's left edge sits 0.16 widths left of the anchor, its top 1.2 heights above it.
		screenPos.x = screenPoint.x - _guiRatioWidth*0.16f;
		screenPos.y = screenPoint.y + _guiRatioHeight * 1.2f;
		
		GUI.BeginGroup( 
		new Rect(
			screenPos.x,
			Screen.height - screenPos.y,
			_guiRatioWidth, _guiRatioHeight));
		GUI.DrawTexture(new Rect(
			0,
			0,
			_guiRatioWidth, _guiRatioHeight), IngameAssets.AnimalJaugesBack);
		GUI.Label(new Rect(
		0,
		0,
		_guiRatioWidth * 0.7f, _guiRatioHeight * 0.3f), AnimalManager.Instance.SelectedAnimal.name, _labelStyle);
		if( isFullDisplay ) {
			// floatValue bounces between 0 and 0.15; the bar grows by half of it and shifts by a
			// quarter, so it swells about a fixed centre.
			float floatValue = Mathf.PingPong(fullTime, 0.15f);
			GUI.DrawTexture(new Rect(
			_guiRatioWidth*( 0.16f - floatValue / 4 ) ,
			_guiRatioHeight * ( 0.24f - floatValue / 4),
			_guiRatioWidth * ( 0.8f + floatValue / 2 ) ,
			_guiRatioHeight * ( 0.25f + floatValue / 2 ) ), IngameAssets.AnimalJaugesEmpty);
			
			GUI.BeginGroup(
			new Rect(
			_guiRatioWidth*( 0.16f - floatValue / 4 ) ,
			_guiRatioHeight * ( 0.24f - floatValue / 4),
			_guiRatioWidth * ( 0.8f + floatValue / 2 ) ,
			_guiRatioHeight * ( 0.25f + floatValue / 2 )));
			GUI.DrawTexture(new Rect(
			0,
			0,
			_guiRatioWidth * ( 0.8f + floatValue / 2 ),
			_guiRatioHeight * ( 0.25f + floatValue / 2)), IngameAssets.AnimalJaugesFoodFull);
			GUI.EndGroup();
			
			// Ends only after timeFullDisplayTotal (1 s) and near rest size, so the bar doesn't
			// jump from a swollen size.
			if( fullTime > timeFullDisplayTotal && floatValue < 0.02f) {
				isFullDisplay = false;
				fullTime = 0;
			}
			
		} else {
			GUI.DrawTexture(new Rect(
			_guiRatioWidth*0.16f,
			_guiRatioHeight * 0.24f,
			_guiRatioWidth * 0.8f,
			_guiRatioHeight * 0.25f), IngameAssets.AnimalJaugesEmpty);
			// The group clips the full-size fill texture to the value's share: at food 50 it is
			// 0.4 panel widths wide and shows the left half.
			GUI.BeginGroup(
			new Rect(
			_guiRatioWidth*0.16f,
			_guiRatioHeight * 0.24f,
			_guiRatioWidth * 0.8f *foodValue/100f,
			_guiRatioHeight * 0.25f));
			GUI.DrawTexture(new Rect(
			0,
			0,
			_guiRatioWidth * 0.8f,
			_guiRatioHeight * 0.25f), IngameAssets.AnimalJaugesFoodFull);
			GUI.EndGroup();
		}
		GUI.DrawTexture(new Rect(
		_guiRatioWidth*0.16f,
		_guiRatioHeight * 0.5f,
		_guiRatioWidth * 0.8f,
		_guiRatioHeight * 0.25f), IngameAssets.AnimalJaugesEmpty);
		// Happiness bar sits just below the food bar and is clipped the same way.
		GUI.BeginGroup(
		new Rect(
		_guiRatioWidth*0.16f,
		_guiRatioHeight * 0.5f,
		_guiRatioWidth * 0.8f * happinessValue/100f,
		_guiRatioHeight * 0.25f));
		GUI.DrawTexture(new Rect(
		0,
		0,
		_guiRatioWidth * 0.8f,
		_guiRatioHeight * 0.25f), IngameAssets.AnimalJaugesHappinessFull);
		GUI.EndGroup();
		// Closes the panel group.
		GUI.EndGroup();
		
	}



}
