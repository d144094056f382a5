/*
 * Keeps one AudioSource at GameManager's MusicVolume while it plays. LaunchMusic toggles it
 * between pause and play.
 */
using UnityEngine;

public class MusicBlaster : MonoBehaviour {
	public AudioSource musicBlasterSource;
	
	// Use this for initialization
	void Start () {
		musicBlasterSource.volume = GameManager.Instance.MusicVolume;
	}
	
	// Update is called once per frame
	void Update () {
		if(musicBlasterSource != null)
		{
			// Only a playing source is updated. LaunchMusic sets the volume itself before
			// starting.
			if(musicBlasterSource.isPlaying)
			{
				musicBlasterSource.volume = GameManager.Instance.MusicVolume;
			}
		} 
	}
	
	public void  LaunchMusic () {
		if(musicBlasterSource != null)
		{
			if(musicBlasterSource.isPlaying)
			{
				musicBlasterSource.Pause();
			}
			else
			{
				musicBlasterSource.volume = GameManager.Instance.MusicVolume;
				musicBlasterSource.Play();
			}
		}
		

	}
}
