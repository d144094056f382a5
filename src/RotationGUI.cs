/*
 * Shows an event newspaper page with immediate-mode GUI, scaled by angle/angleTotal and rotated by
 * angle around the screen center. Other code sets the public fields. Update destroys the object as
 * soon as angle differs from angleTotal. Otherwise a left click unpauses the game, clears
 * MessageDisplayed and destroys it.
 */
using UnityEngine;

public class RotationGUI : MonoBehaviour 
{
	public Texture texturePicture;
	public float angle;
	public float angleTotal;
	public int newpaperPictureNumber;
	public int numberEvent;

	private GUISkin _skin;
	private GUIStyle _Title;
	private GUIStyle _Description;

	void Start ()
	{
		_skin = GameManager.Instance.CurrentPlayer.IngameAssets.EventSkin;

		// Font sizes are 5.5% and 5% of the page height, which is half the screen. A 1000 px
		// screen gives a 500 px page and a 27.5 px title.
		_Title = LocalizationManager.Instance.AdaptFont(_skin.GetStyle("title"), Screen.height*(50)/100 * 5.5f / 100);
		_Description = LocalizationManager.Instance.AdaptFont(_skin.GetStyle("description"), Screen.height*(50)/100 * 5 / 100);
	}

	void Update()
	{
		if(angle != angleTotal)
		{
			// Destroy takes effect at the end of the frame, so the font refresh below still runs
			// this frame.
			Destroy(gameObject);
		}
		else if(Input.GetMouseButtonDown(0))
		{
			GameManager.Instance.IsPaused = false;
			MenuManager.Instance.MessageDisplayed = false;
			Destroy(gameObject);
		}

		_Title = LocalizationManager.Instance.AdaptFont(_skin.GetStyle("title"), Screen.height*(50)/100 * 5.5f / 100 * angle/angleTotal);
		_Description = LocalizationManager.Instance.AdaptFont(_skin.GetStyle("description"), Screen.height*(50)/100 * 5 / 100 * angle/angleTotal);
	}

	void OnGUI()
	{
		GUI.depth = 2;

		float height, width;
		height = Screen.height*(50)/100; //hauteur = 50% de l'ecran
		// Keeps the image's aspect ratio. A 500 px height gives about 707 px width.
		width = height*805/569; // ratio image

		Rect newsPosition = new Rect((Screen.width - (width * (angle/angleTotal)))/2,(Screen.height-(height * (angle/angleTotal)))/2,width * (angle/angleTotal),height * (angle/angleTotal));

		texturePicture = GameManager.Instance.CurrentPlayer.IngameAssets.Newspaper_pictures [newpaperPictureNumber];

		Rect imgBackground = new Rect (0,0,width * (angle/angleTotal),height * (angle/angleTotal));
		// The child rects are fractions of the scaled page and are placed relative to the group,
		// so they shrink together with the page.
		Rect imgPicture = new Rect (imgBackground.width * 20f/100, imgBackground.height * 40/100,imgBackground.width * 29/100,imgBackground.height * 42/100);

		Rect imgTitle = new Rect (imgBackground.width * (50f+0)/100, imgBackground.height * (40+0)/100,imgBackground.width * (40-0)/100,imgBackground.height * (12-0)/100);
		Rect imgDescription = new Rect (imgBackground.width * (50f+0)/100, imgBackground.height * (55+0)/100,imgBackground.width * (40-0)/100,imgBackground.height * (30-0)/100);

		Matrix4x4 oldMatrix = GUI.matrix;
		GUIUtility.RotateAroundPivot (angle, new Vector2 (Screen.width/2, Screen.height/2));		

		GUI.BeginGroup (newsPosition);
		GUI.DrawTexture (imgBackground, GameManager.Instance.CurrentPlayer.IngameAssets.Newspaper);
		GUI.Label(imgTitle, LocalizationManager.Instance.GetString(Datas.EventTitles[numberEvent]), _Title);
		GUI.DrawTexture (imgPicture, texturePicture);
		GUI.Label(imgDescription, LocalizationManager.Instance.GetString(Datas.EventDescriptions[numberEvent]), _Description);
		GUI.EndGroup ();

		// Restoring the saved matrix stops the rotation from applying to GUI drawn later in the
		// frame.
		GUI.matrix = oldMatrix;
	}
}
