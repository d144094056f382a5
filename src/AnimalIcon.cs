/*
 * Draws one status icon above an animal with Unity's immediate-mode GUI: a production, upgrade,
 * disease or mood texture that fades in, shakes once, floats upward and fades out. The Display
 * methods restart a shared countdown, Update advances it and clears finished icons, and OnGUI
 * reads the same fields each frame to place and tint the texture. A production icon whose anchor
 * is off screen is pinned to the nearest screen edge instead. When the countdown expires, a
 * pending production is handed to the current player's ProdIcon. Only one texture is drawn per
 * frame; production wins over upgrade, disease and mood.
 */
using UnityEngine;

public class AnimalIcon : MonoBehaviour {

	private float _guiRatioWidth;
	private float _guiRatioHeight;
	public IngameAssets IngameAssets;
	public Animal parent;
	public bool DisplayUpgrade;
	
	public int Depth = 101;
	public Vector2 screenPos = new Vector2();
	
	public int ProductionToDisplay = -1;
	public int MoodIcon = -1;
	public bool endMood;
	public int DiseaseIcon = -1;
	public bool endDisease;
	
	public SphereCollider controler;
	
	private bool _hasShaken;
	private float _shakingTime = -1;
	
	/// <summary>
	/// Counts down from _displayIconTimeTotal (2 s) and drives fade, rise and expiry.
	/// </summary>
	private float _displayIconTime;
	private float _displayIconTimeTotal = 2f;
	private float _displayIconBottomBarTime;

	void Start ()
	{
		controler = parent.GetComponent<SphereCollider>();

		
		// Square icon, a tenth of screen height, e.g. 108 px on a 1080-pixel-high screen; OnGUI
		// recomputes it so resolution changes are picked up.
		_guiRatioHeight = 0.1f * Screen.height;
		_guiRatioWidth = _guiRatioHeight;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if( _displayIconBottomBarTime >= 0f ) {
			_displayIconBottomBarTime -= Time.deltaTime;
		}
		if ( _displayIconTime >= 0f )
		{
			// The countdown pauses while a shake runs, so the one-second shake lengthens the
			// display.
			if( _shakingTime < 0 ) {
				_displayIconTime -= Time.deltaTime;
				
				// Runs once per display, because the outer test skips all work once the time is
				// negative. Ending mood and disease icons are cleared only here, after their
				// fade-out.
				if( _displayIconTime < 0 ) {
					if( ProductionToDisplay > -1 ) {
						GameManager.Instance.CurrentPlayer.ProdIcon.AddProdIconToDisplay( transform.position, ProductionToDisplay );
					}
					DisplayUpgrade = false;
					ProductionToDisplay = -1;
					if( endMood ) {
						endMood = false;
						MoodIcon = -1;
					}
					if( endDisease ) {
						endDisease = false;
						DiseaseIcon = -1;
					}
				}
				// One shake per display, once a tenth of the time has passed (below 1.8 s of 2);
				// the Display methods re-arm it by clearing _hasShaken.
				if( _displayIconTime < (_displayIconTimeTotal*9.0f)/10.0f 
					&& !_hasShaken ) {
					_hasShaken = true;
					_shakingTime = 1;
				}
			}
			else {
				_shakingTime -= Time.deltaTime;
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
		// Removes only this component once its animal is gone.
		if( parent == null ) {
			Destroy( this );
			return;
		}
		
		if( DiseaseIcon < 0 && ProductionToDisplay < 0 && !DisplayUpgrade && MoodIcon < 0 ){
			return;
		}

		_guiRatioHeight = 0.1f * Screen.height;
		_guiRatioWidth = _guiRatioHeight;

		// Anchor is six collider radii above the collider's centre, projected to pixels with y
		// measured from the bottom.
		var worldPos = controler.transform.position;
		worldPos.y += controler.radius * 6;
		var screenPoint = Camera.mainCamera.WorldToScreenPoint(worldPos);
		
		if( ProductionToDisplay >= 0 ) {
			// A negative z means the point is behind the camera, where the projection comes out
			// mirrored, so x and y are negated before clamping.
			if( screenPoint.x < 0
				|| screenPoint.x > Screen.width
				|| screenPoint.y > Screen.height
				|| screenPoint.y < 0 ) {
				
				var icon = new Vector2( screenPoint.x, screenPoint.y );
				if( screenPoint.z < 0 ) {
					icon.x = -screenPoint.x;
					icon.y = -screenPoint.y;
				}
					
				if( icon.x < 0 ) {
					icon.x = 0;
				}
				else if( icon.x > Screen.width ) {
					icon.x = Screen.width - _guiRatioWidth;
				}
				
				// Screen y runs up, GUI y runs down: below the screen maps to the bottom edge,
				// above it to one icon height from the top, otherwise y is flipped.
				if( icon.y < 0 ) {
					icon.y = Screen.height;
				}
				else if( icon.y > Screen.height ) {
					icon.y = _guiRatioHeight;
				}
				else {
					icon.y = Screen.height - screenPoint.y;
				}
				
				var screenY = icon.y;
				// Rise grows from one icon height at full time to two at zero; at 1 s of 2 it is
				// 1.5 heights.
				screenY -= _guiRatioHeight * (2 - _displayIconTime / _displayIconTimeTotal);

				GUI.depth = 0;
				var previousColor = GUI.color;
				// Alpha stays above 1 until 1.2 s remain, then falls linearly; at 0.6 s it is 0.5.
				GUI.color = new Color(1,1,1, _displayIconTime / (_displayIconTimeTotal * 0.6f));
				GUI.DrawTexture(new Rect(
					icon.x,
					screenY,
					_guiRatioWidth, _guiRatioHeight), IngameAssets.ProductionTextures[ProductionToDisplay]);
				GUI.color = previousColor;
				
				return;
			}
		}
		
		screenPos.x = screenPoint.x;
		screenPos.y = screenPoint.y;
		
		// The selected animal's icon sits one icon width further left than others.
		if( parent != AnimalManager.Instance.SelectedAnimal ) {
			screenPos.x -= _guiRatioWidth*0.5f;
		} else {
			screenPos.x -= _guiRatioWidth*1.5f;
		}
		
		if( _shakingTime >= 0 ) {
			// PingPong over 0..2 minus 1 gives -1..1, so the icon swings up to 6 px either side,
			// one full swing per 0.08 s.
			screenPos.x += (6.0f*(Mathf.PingPong( _shakingTime*50, 2 ) - 1));
		}
		// Same drift as the off-screen case, added because these coordinates run bottom-up.
		screenPos.y += _guiRatioHeight * (2 - _displayIconTime / _displayIconTimeTotal);
		
		// A lone mood or disease icon stays at 1.5 heights above the anchor, without drift.
		if( ( MoodIcon >= 0 || DiseaseIcon >= 0 ) && ProductionToDisplay < 0 && !DisplayUpgrade) {
			screenPos.y = screenPoint.y + _guiRatioHeight * 1.5f;
		}
		
		var previousColor2 = GUI.color;
		// Fade-in over the first tenth: at 1.9 s of 2, alpha is 0.1/0.2 = 0.5. Fade-out applies to
		// ending mood or disease icons and to production and upgrade icons; a lasting mood or
		// disease stays opaque.
		if( _displayIconTime > (_displayIconTimeTotal*9.0f)/10.0f ) {
			GUI.color = new Color(1,1,1, (_displayIconTimeTotal - _displayIconTime ) / (_displayIconTimeTotal * 0.1f));
		} else if( _displayIconTime < (_displayIconTimeTotal*0.6f) && (endDisease || endMood) ) {
			GUI.color = new Color(1,1,1, _displayIconTime / (_displayIconTimeTotal * 0.6f));
		} else if(  _displayIconTime < (_displayIconTimeTotal*0.6f) && MoodIcon < 0 && DiseaseIcon < 0) {
			GUI.color = new Color(1,1,1, _displayIconTime / (_displayIconTimeTotal * 0.6f));
		}
		
		// Converts the bottom-up y back to GUI coordinates; textures inside are drawn relative to
		// this corner.
		GUI.BeginGroup( 
		new Rect(
			screenPos.x,
			Screen.height - screenPos.y,
			_guiRatioWidth, _guiRatioHeight));
		
		if( ProductionToDisplay >= 0 ) {
			GUI.DrawTexture(new Rect(
				0,
				0,
				_guiRatioHeight, _guiRatioHeight), IngameAssets.ProductionTextures[ProductionToDisplay]);
		} else if( DisplayUpgrade ) {
			GUI.DrawTexture(new Rect(
				0,
				0,
				_guiRatioHeight, _guiRatioHeight), IngameAssets.UpgradeTexture);
		} else if ( DiseaseIcon >= 0 ){
			GUI.DrawTexture(new Rect(
				0,
				0,
				_guiRatioHeight, _guiRatioHeight), IngameAssets.DiseaseTextures[DiseaseIcon - 1]);
			
		} else if( MoodIcon >= 0 ) {
			GUI.DrawTexture(new Rect(
				0,
				0,
				_guiRatioHeight, _guiRatioHeight), IngameAssets.AnimalMoodTextures[MoodIcon]);
		}
		GUI.EndGroup();
		GUI.color = previousColor2;

		
	}

	
	/// <summary>
	/// Also restarts the bottom-bar timer that Update counts down.
	/// </summary>
	public void DisplayProductionIcon( int iconType ) {
		ProductionToDisplay = iconType;
		_displayIconTime = _displayIconTimeTotal;
		_displayIconBottomBarTime = _displayIconTimeTotal;
		_hasShaken = false;
	}
	
	public void DisplayUpgradeIcon( ) {
		DisplayUpgrade = true;
		_displayIconTime = _displayIconTimeTotal;
		_hasShaken = false;
	}

	public void DisplayMoodIcon( int iconType ) {
		// Passing -1 while an icon shows keeps MoodIcon and only starts a 2 s fade-out; Update
		// clears it at expiry. Passing the current value does nothing, so repeated calls don't
		// restart the animation.
		if( iconType == -1 && MoodIcon != -1 ) {
			_displayIconTime = 2f;
			endMood = true;
		} else if( MoodIcon != iconType ) {
			_displayIconTime = _displayIconTimeTotal;
			_hasShaken = false;
			MoodIcon = iconType;
		}
	}
	
	/// <summary>
	/// Same rules as DisplayMoodIcon, for the disease slot.
	/// </summary>
	public void DisplayDiseaseIcon( int iconType ) {
		if( iconType == -1 && DiseaseIcon != -1 ) {
			_displayIconTime = 2f;
			endDisease = true;
		} else if( DiseaseIcon != iconType ) {
			_displayIconTime = _displayIconTimeTotal;
			_hasShaken = false;
			DiseaseIcon = iconType;
		}
	}

}
