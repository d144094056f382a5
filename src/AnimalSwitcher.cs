/*
 * Draws the bottom bar background and two arrow buttons that move the camera focus and the
 * selected animal to the previous or next animal in AnimalManager's list, wrapping round and
 * skipping animals with IsAnimalBonusInactive set. While the game is paused or a message shows,
 * the arrows are drawn as non-clickable labels. When no animal is active they get an inactive
 * style. Hovering an arrow sets the player's isSwitching flag.
 */
using UnityEngine;

public class AnimalSwitcher : MonoBehaviour {
	
	public int Depth = 11;

	private GUISkin Skin;
	private IngameAssets IngameAssets;

	/// <summary>
	/// List index of the animal last picked by the arrows; it starts at 0 and this class never
	/// reads it from SelectedAnimal.
	/// </summary>
	public int _navigationIndex;
	private GUISkin _skin;
	public float TopArrowHeight = Screen.height * 0.8f;

	// Use this for initialization
	void Start ()
	{
		CommonAssets commonAssets = GameManager.Instance.CommonAssets;
		_skin = commonAssets.CommonMenuSkin;
		
		IngameAssets = GameManager.Instance.CurrentPlayer.IngameAssets;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	void OnGUI()
	{

		// Hidden during the start animation, and while a message shows unless the intro tutorial
		// is playing.
		if( GameManager.Instance.CurrentPlayer.PlayStartAnim
		|| MenuManager.Instance.MessageDisplayed && !MenuManager.Instance.IsplayingIntroTuto) {
			return;
		}
		
		GUI.depth = Depth;


		var bottomSkybackGround = IngameAssets.BottomBarBackground[0];
		var height = Screen.height  * 0.17f;
		// Bar is 17% of screen height with a 1853:313 aspect, centred at the bottom.
		var width = height * 1853f/313;
		TopArrowHeight = Screen.height * 0.8f;
		GUI.DrawTexture(
		new Rect((Screen.width - width)/2,
						 Screen.height - height, 
						 width,
							 height),
		bottomSkybackGround);
		
		// Integer arithmetic: a 1080-pixel-high screen gives 75 px, not 75.6.
		var arrowHeight = Screen.height * 7 / 100;
		var arrowWidth = arrowHeight;
		// Arrows sit symmetrically, a gap of 1.4 arrow widths around screen centre.
		var leftPos = new Rect((Screen.width*0.5f) - (arrowWidth * 1.7f), TopArrowHeight, arrowHeight, arrowWidth);
		var rightPos = new Rect((Screen.width*0.5f) + (arrowWidth * 0.7f), TopArrowHeight, arrowHeight, arrowWidth);

		
		int inactiveAnimal = 0;
		// Arrows are enabled while at least one animal is active, so the skip loops below find one.
		if(AnimalManager.Instance.animals.Count > 0)
		{
			for(int x = 0 ; x < AnimalManager.Instance.animals.Count; ++x)
			{
				Animal animal = AnimalManager.Instance.animals[x];
				if(animal.IsAnimalBonusInactive)
				{
					inactiveAnimal++;
				}
			}

		}
		// With no animals both counts are 0, so the inactive style is shown.
		if( inactiveAnimal < AnimalManager.Instance.animals.Count )
		{
			if( GameManager.Instance.IsPaused || MenuManager.Instance.MessageDisplayed )
				{
				GUI.Label(leftPos, "", _skin.GetStyle("LeftArrow"));
				GUI.Label(rightPos, "", _skin.GetStyle("RightArrow"));
				}
			else
				{
				
				var fieldPos = new Rect(0, 0, Screen.width, Screen.height);
				
				// isSwitching is true over an arrow, false elsewhere on screen, and unchanged when
				// the pointer is off screen.
				if( leftPos.Contains( Event.current.mousePosition ) 
				   || rightPos.Contains( Event.current.mousePosition ) ) 
				   {
						GameManager.Instance.CurrentPlayer.isSwitching = true;
				   }
				else if( fieldPos.Contains( Event.current.mousePosition ) ) 
				   {
						GameManager.Instance.CurrentPlayer.isSwitching = false;
				   }
				
				if(GUI.Button(leftPos, "", _skin.GetStyle("LeftArrow")))
					{
					MenuManager.Instance.ClicButton();
					
					// Skip back past inactive neighbours; afterwards either the index is 0 or the
					// animal before it is active. At 0 the search wraps to the end. The final
					// decrement lands on that active animal: in [A, B inactive, C], from C it
					// reaches A, and from A it wraps to C.
					while(_navigationIndex > 0 && AnimalManager.Instance.animals[_navigationIndex - 1].IsAnimalBonusInactive)
					{
						--_navigationIndex;
					}
					if( _navigationIndex <= 0 )
						{
						_navigationIndex = AnimalManager.Instance.animals.Count;
						while(_navigationIndex > 0 && AnimalManager.Instance.animals[_navigationIndex - 1].IsAnimalBonusInactive)
						{
							--_navigationIndex;
						}
					}
					--_navigationIndex;
					Camera.main.GetComponent<CameraController>().Focus( AnimalManager.Instance.animals[_navigationIndex].transform.position );
					AnimalManager.Instance.SelectedAnimal = AnimalManager.Instance.animals[_navigationIndex];
					}
				if(GUI.Button(rightPos, "", _skin.GetStyle("RightArrow")))
					{
					MenuManager.Instance.ClicButton();
					
					// Mirrors the left arrow; wrapping starts at -1 so the final increment can
					// land on index 0.
					while(_navigationIndex < AnimalManager.Instance.animals.Count - 1 && AnimalManager.Instance.animals[_navigationIndex + 1].IsAnimalBonusInactive)
					{
						++_navigationIndex;
					}
					if( _navigationIndex >= AnimalManager.Instance.animals.Count - 1 )
						{
						_navigationIndex = -1; 
						
						while(_navigationIndex < AnimalManager.Instance.animals.Count - 1 && AnimalManager.Instance.animals[_navigationIndex + 1].IsAnimalBonusInactive)
						{
							++_navigationIndex;
						}
					}
					++_navigationIndex;
					Camera.main.GetComponent<CameraController>().Focus( AnimalManager.Instance.animals[_navigationIndex].transform.position );
					AnimalManager.Instance.SelectedAnimal = AnimalManager.Instance.animals[_navigationIndex];
					}
				}
		} else {
			GUI.Label(leftPos, "", _skin.GetStyle("LeftArrowInactive"));
			GUI.Label(rightPos, "", _skin.GetStyle("RightArrowInactive"));
			GUI.color = Color.white;
		}
	}
}
