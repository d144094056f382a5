/*
 * Holds shared menu textures, fonts and a GUI skin, and keeps a single instance across scene loads
 * through the static Instance. In Start, a later copy destroys its own GameObject if Instance is
 * already set, and the first copy persists. Instance is assigned only in Start, so it is null
 * before that runs.
 */
using UnityEngine;

public class CommonAssets : MonoBehaviour
{
	public static CommonAssets Instance;

	public Texture[] MessageWindowBackground;
	
	public Texture CursorImage;	
	public Texture Credits;
	public Texture CrossIcon;
	
	public Texture DemoTexture;
	
	public Texture MoreApps;
	
	public Texture Facebook;
	
	public Texture[] Button;
	
	public Texture[] UnlockGame;
	
	public GUISkin CommonMenuSkin;

	public Font[] CalibriFonts;
	public Font GroboldFont;
	public Font GroboldLargeFont;
	public Font[] GroboldFonts;
	public Font[] GroboldLargeFonts;
	public Font KronikaFont;
	public Font[] KronikaFonts;
	public Font Time;
	public Font[] Times;
	public Font Timesbd;
	public Font[] Timesbds;
	
	public Texture Flower;
	// -----------------------
	private void Start() 
	{			
		if (Instance) {
			DestroyImmediate (gameObject);
		} else {
			DontDestroyOnLoad (gameObject);
			Instance = this;
		}
	}
}
