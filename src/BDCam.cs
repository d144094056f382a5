/*
 * Sets up an intro scene. On start it plays the intro clip at a fifth of the music volume and
 * hides any loading screen that is still showing. Its public methods play a voice clip in the
 * current language and fill a text mesh with a localized string. A mouse click or LaunchGame loads
 * the Farm scene.
 */
using UnityEngine;

public class BDCam : MonoBehaviour {
	public AudioClip MusicIntro;
	public AudioClip[] clipsEN;
	public AudioClip[] clipsFR;
	public TextMesh[] textMeshes;
	/// <summary>
	/// ShowText reads this array with the same index it uses for textMeshes, so the two arrays must
	/// stay in the same order.
	/// </summary>
	LocalizationID[] texts = new LocalizationID[] {LocalizationID.LANG_SWF_TEXT1, LocalizationID.LANG_SWF_TEXT2,
		LocalizationID.LANG_SWF_TEXT3, LocalizationID.LANG_SWF_TEXT4, LocalizationID.LANG_SWF_TEXT5,
		LocalizationID.LANG_SWF_TEXT6, LocalizationID.LANG_SWF_TEXT7,LocalizationID.LANG_SWF_TEXT8 };


	void Start () {
		GameObject obj = new GameObject ("Music");
		AudioSource audioSourceIntro = obj.AddComponent<AudioSource>();
		// Scaled to a fifth of the music setting, so a setting of 1.0 plays at 0.2.
		audioSourceIntro.volume = GameManager.Instance.MusicVolume/5;
		audioSourceIntro.clip = MusicIntro;
		audioSourceIntro.Play ();
		var setup = FindObjectOfType(typeof(LoadingScreen)) as LoadingScreen;
		// Hide is only set when a LoadingScreen exists and is still showing.
		if(setup && !setup.Hide)
			setup.Hide = true;
	}


	void Update () {
		if (Input.GetMouseButtonDown(0))
		{
			GameManager.Instance.LoadScene("Farm");
		}
	}

	public void LaunchSound(int sound)
	{
		GameObject obj = new GameObject("Temporary GameObject (Sound)");
		AudioSource source = obj.AddComponent<AudioSource>();
		// Any language other than French uses the English clips, and the same index selects from
		// both arrays.
		if (LocalizationManager.Instance.CurrentLanguage == LocalizationManager.Language.French) {
			source.clip = clipsFR[sound];
		}
		else {
			source.clip = clipsEN[sound];
		}
		source.volume = GameManager.Instance.FxVolume;
		source.pitch = 1;
		source.maxDistance = 25;
		source.rolloffMode = AudioRolloffMode.Linear;
		obj.transform.position = this.transform.position;
		source.Play();
		// Destroying the object after the clip's length removes it once playback ends.
		GameObject.Destroy(obj, source.clip.length);
	}

	public void ShowText(int textNumber)
	{
		// The length check and Unity's null check skip indexes past the array and meshes that are
		// missing or destroyed.
		if (textMeshes.Length > textNumber && textMeshes[textNumber]) 
		{
			textMeshes[textNumber].text = LocalizationManager.Instance.GetString(texts[textNumber]);
		}
	}

	public void LaunchGame()
	{
		GameManager.Instance.LoadScene ("Farm");
	}
}
