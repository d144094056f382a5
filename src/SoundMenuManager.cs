/*
 * Plays menu sound effects through one non-looping source whose volume follows the effects setting
 * every frame; play2DimensionsSound picks a clip by index and ignores the request while that
 * source is busy or when the index is past the array's end.
 */
using System.Timers;
using UnityEngine;

public class SoundMenuManager : MonoBehaviour
{
	public AudioSource    OtherEventSource = null;
	public AudioClip[]    FXSoundTwoDimension = null;

    public enum FxSoundTwoDimensions : int
		{
            Bonus,
            LevelUp,
            Clic
        };

    private void Start()
    {
    }

    private void Update()
    {
		OtherEventSource.volume = GameManager.Instance.FxVolume;
        OtherEventSource.loop = false;
    }

    public void play2DimensionsSound(int soundNumber)
    {
        if (!OtherEventSource.isPlaying && soundNumber < FXSoundTwoDimension.Length)
        {
            OtherEventSource.clip = FXSoundTwoDimension[soundNumber];
            OtherEventSource.Play();
        }
    }
}
