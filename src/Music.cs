/*
 * Drives the game's audio from one component: two looping ambience beds for day and night that
 * cross-fade when the current player's day/night state flips, random ambience one-shots and two
 * alternating music clips scheduled by countdown timers, tutorial voice lines with a ticking
 * coroutine, and interface effects split between two sources. Update is the hub. It copies the
 * settings volumes onto every source each frame, runs both timers only while a player exists, and
 * then advances any active fades. Other components trigger sounds through the public play methods,
 * which check the same sources before interrupting them.
 */
using System;
using System.Timers;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Music : MonoBehaviour
{
	public AudioSource	MusicBackSource = null;

	public AudioSource	AmbianceDaySource = null;
	public AudioSource	AmbianceNightSource = null;
	public AudioSource	OneShot = null;
	public AudioSource	TutorialSource = null;
	public AudioSource	OtherEventSource = null;
    public AudioSource ExternalSource = null;	

	public AudioClip	MusicBackground = null;

	/// <summary>
	/// Index 0 is the looping bed set in Start; the remaining entries are only drawn as random
	/// one-shots in Update.
	/// </summary>
	public AudioClip[]	AmbiancesDay = null;
	public AudioClip[]	AmbiancesNight = null;
    public AudioClip    Sunrise = null;
	public AudioClip[]	TutorialSound = null;
	public AudioClip[]	FXSound = null;
    public AudioClip[]  FXSoundTwoDimension = null;
	/// <summary>
	/// Update alternates between indices 0 and 1, so two clips are needed.
	/// </summary>
	public AudioClip[]	VirguleMusic = null;

	/// <summary>
	/// A fade-out runs until the volume reaches 0 and then stops the source; a fade-in runs until
	/// the volume reaches 0.5.
	/// </summary>
	private bool		_fadeOutDay = false;
	private bool		_fadeOutNight = false;
	private bool		_fadeInDay = false;
	private bool		_fadeInNight = false;

    public bool typeTuto;

	/// <summary>
	/// Countdowns in seconds, reduced by Time.deltaTime: the first schedules ambience one-shots,
	/// the second schedules the music clips.
	/// </summary>
	private float		_randomSoundCounter = 0.0f;
	private float		_randomSoundCounter2 = 0.0f;

	/// <summary>
	/// Which music clip plays next: 0 means VirguleMusic[0], 1 means VirguleMusic[1].
	/// </summary>
	private int			_lastVirguleIndexPlayed = 0;

	public enum FxSound : int
	{
		WashFloor,
		WashAnimal,
		Pop
	};

    public enum FxSoundTwoDimensions : int
		{
            Bonus,
            LevelUp,
            Clic,
            Buy,
            WrongFood,
            Sick,
            Hungry,
            Hungry2,
            IsCLean,
            Collect
        };

	private void    Start()
	{
		// Only the day bed starts; the night bed is loaded but waits for Update to detect night.
		AmbianceDaySource.loop = true;		
		AmbianceNightSource.loop = true;		

		AmbianceDaySource.volume = 0.5f;
		AmbianceNightSource.volume = 0.5f;
		AmbianceDaySource.clip = AmbiancesDay[0];
		AmbianceNightSource.clip = AmbiancesNight[0];
		AmbianceDaySource.Play();

		// First ambience one-shot after 1–10 s, first music clip after 30–90 s.
		_randomSoundCounter = UnityEngine.Random.Range(1.0f, 10.0f);	
		_randomSoundCounter2 = UnityEngine.Random.Range(30.0f, 90.0f);
	}

	private void	Update()
	{
		MusicBackSource.volume = GameManager.Instance.MusicVolume;
		// Volumes follow the settings every frame, but an ambience that fades out goes down from
		// its own last value until it reaches 0 and stops.
		if (_fadeOutNight == false)
			AmbianceNightSource.volume = GameManager.Instance.FxVolume;
		if (_fadeOutDay == false)
			AmbianceDaySource.volume = GameManager.Instance.FxVolume;
		OneShot.volume = GameManager.Instance.FxVolume;
		TutorialSource.volume = GameManager.Instance.FxVolume;
		OtherEventSource.volume = GameManager.Instance.FxVolume;
        ExternalSource.volume = GameManager.Instance.FxVolume;


		Player player = GameManager.Instance.CurrentPlayer;

		if (player)
		{
			_randomSoundCounter -=	Time.deltaTime;

			if (_randomSoundCounter < 0.0f && !OneShot.isPlaying)
			{
				// The integer Random.Range excludes its maximum and starts at 1, so the looping
				// bed at index 0 is never picked; with four clips the index is 1, 2 or 3.
				if (player.isNight())
					OneShot.clip = AmbiancesNight[UnityEngine.Random.Range(1, AmbiancesNight.Length)];
				else
					OneShot.clip = AmbiancesDay[UnityEngine.Random.Range(1, AmbiancesDay.Length)];
				OneShot.Play();
				// The timer is reset only when a clip starts, so while OneShot is busy the
				// countdown stays negative and fires as soon as the source goes idle.
				_randomSoundCounter = UnityEngine.Random.Range(3.0f, 15.0f);
			}

			// The fade-flag test makes this run once per transition: the day bed fades out while
			// the night bed starts and fades in. The else branch mirrors it for daybreak.
			if (player.isNight() && AmbianceDaySource.isPlaying && _fadeOutDay == false)
			{
                _fadeOutDay = true;
                AmbianceNightSource.Play();
                _fadeInNight = true;
			}
			else if (!player.isNight() && AmbianceNightSource.isPlaying && _fadeOutNight == false)
			{
                _fadeOutNight = true;
                AmbianceDaySource.Play();
                _fadeInDay = true;

                // The sunrise sting uses OneShot, replacing any random ambience clip, and is
                // skipped while music plays.
                if (!MusicBackSource.isPlaying)
                {
                    OneShot.clip = Sunrise;
                    OneShot.Play();
                }
			}
		}

		if (player)
		{
			_randomSoundCounter2 -= Time.deltaTime;

			if (_randomSoundCounter2 < 0.0f)
			{
				// Music is postponed by 10–20 s while music, the sunrise sting, or a LevelUp or
				// Bonus effect is playing, so it does not start on top of them.
				if (MusicBackSource.isPlaying || (OneShot.isPlaying && OneShot.clip == Sunrise) || (OtherEventSource.isPlaying && (OtherEventSource.clip == FXSoundTwoDimension[(int)FxSoundTwoDimensions.LevelUp] || OtherEventSource.clip == FXSoundTwoDimension[(int)FxSoundTwoDimensions.Bonus])))
				{
					_randomSoundCounter2 = UnityEngine.Random.Range(10.0f, 20.0f);
				}
				else
				{
					if (_lastVirguleIndexPlayed == 0)
					{
						_lastVirguleIndexPlayed = 1;
						MusicBackSource.clip = VirguleMusic[0];
					}
					else
					{
						_lastVirguleIndexPlayed = 0;
						MusicBackSource.clip = VirguleMusic[1];
					}
					MusicBackSource.Play();
					// After a clip starts, the next one is due in 120–300 s, counted from that
					// start.
					_randomSoundCounter2 = UnityEngine.Random.Range(120.0f, 300.0f);
				}
			}
		}

		// At 0.3 per second, a bed fading from volume 1.0 is silent after about 3.3 s; clearing
		// the flag lets Update resume copying the settings volume.
		if (_fadeOutNight == true)
		{
			AmbianceNightSource.volume -= 0.3f * Time.deltaTime;

			if (AmbianceNightSource.volume <= 0.0f)
			{
				AmbianceNightSource.Stop();
				_fadeOutNight = false;
			}
		}

		if (_fadeOutDay == true)
		{
			AmbianceDaySource.volume -= 0.3f * Time.deltaTime;

			if (AmbianceDaySource.volume <= 0.0f)
			{
				AmbianceDaySource.Stop();
				_fadeOutDay = false;
			}
		}

		if (_fadeInNight == true)
		{
			AmbianceNightSource.volume += 0.3f * Time.deltaTime;

			if (AmbianceNightSource.volume >= 0.5f)
				_fadeInNight = false;
		}

		if (_fadeInDay == true)
		{
			AmbianceDaySource.volume += 0.3f * Time.deltaTime;

			if (AmbianceDaySource.volume >= 0.5f)
				_fadeInDay = false;
		}
	}

	/// <summary>
	/// SetVolume and Stop act on the AudioSource of this GameObject through the legacy audio
	/// property, not on the named sources.
	/// </summary>
	public void	SetVolume(float volume)
	{
		gameObject.audio.volume = volume;
	}

	public void Stop()
	{
		gameObject.audio.Stop();
	}

	/// <summary>
	/// soundNumber is 1-based, and the isLady lines sit three entries later, so soundNumber 2 with
	/// isLady gives index 1 + 3 = 4. A request is dropped while another tutorial line plays.
	/// </summary>
	public void	playDidacticielSound(bool isLady, int soundNumber)
	{
        soundNumber--;

		if (!TutorialSource.isPlaying)
		{
			if (isLady == true)
				soundNumber += 3;
			TutorialSource.clip = TutorialSound[soundNumber];
			TutorialSource.Play();
		}
	}

    /// <summary>
    /// true sets typeTuto and starts ticPlay; false only clears the flag, which ends the
    /// coroutine's loop after its current tick.
    /// </summary>
    public void playDidacticielTic(bool play)
    {
        if (play)
        {
            typeTuto = true;
            StartCoroutine(ticPlay());
        }
        else
        {
            typeTuto = false;
        }
    }

    public IEnumerator ticPlay()
    {
        // Lets a Buy, Bonus, LevelUp or Collect effect finish first, then cuts off anything else
        // on OtherEventSource.
        while (OtherEventSource.isPlaying && ((OtherEventSource.clip == FXSoundTwoDimension[(int)FxSoundTwoDimensions.Buy])
            || (OtherEventSource.clip == FXSoundTwoDimension[(int)FxSoundTwoDimensions.Bonus])
            || (OtherEventSource.clip == FXSoundTwoDimension[(int)FxSoundTwoDimensions.LevelUp])
            || (OtherEventSource.clip == FXSoundTwoDimension[(int)FxSoundTwoDimensions.Collect])))
            yield return new WaitForEndOfFrame();
        OtherEventSource.Stop();
        // The integer range gives index 6 or 7.
        OtherEventSource.clip = TutorialSound[UnityEngine.Random.Range(6, 8)];
        OtherEventSource.Play();

        while (typeTuto)
        {
            while (OtherEventSource.isPlaying)
                yield return new WaitForEndOfFrame();
            // The pause between ticks is 0 to 0.5 s: an integer from 0 to 5 divided by 10.
            yield return new WaitForSeconds(UnityEngine.Random.Range(0, 6) / 10.0f);
            OtherEventSource.clip = TutorialSound[UnityEngine.Random.Range(6, 8)];
            OtherEventSource.Play();
        }
    }

    public void play2DimensionsSound(int soundNumber)
    {
        // Short interface sounds go to ExternalSource and cut off whatever it was playing. The
        // others (Bonus, LevelUp, Hungry) use OtherEventSource, and only when no music and no
        // LevelUp or Bonus effect is playing.
        if (soundNumber == (int)FxSoundTwoDimensions.Clic || soundNumber == (int)FxSoundTwoDimensions.Buy || soundNumber == (int)FxSoundTwoDimensions.IsCLean || soundNumber == (int)FxSoundTwoDimensions.WrongFood || soundNumber == (int)FxSoundTwoDimensions.Collect || soundNumber == (int)FxSoundTwoDimensions.Hungry2 || soundNumber == (int)FxSoundTwoDimensions.Sick)
        {
            ExternalSource.Stop();
            ExternalSource.clip = FXSoundTwoDimension[soundNumber];
            ExternalSource.Play();
        }
        else if (soundNumber < FXSoundTwoDimension.Length && !MusicBackSource.isPlaying && !(OtherEventSource.isPlaying && (OtherEventSource.clip == FXSoundTwoDimension[(int)FxSoundTwoDimensions.LevelUp] || OtherEventSource.clip == FXSoundTwoDimension[(int)FxSoundTwoDimensions.Bonus])))
        {
            OtherEventSource.Stop();
            OtherEventSource.clip = FXSoundTwoDimension[soundNumber];
            OtherEventSource.Play();
        }
    }

	public	void PlaySound(AudioClip sound, Vector3 spaceLocation, float delay = 0.0f)
	{
		if (sound == null) return;
		// Each call makes a throwaway GameObject, so several positioned sounds can overlap.
		GameObject temp_audio = new GameObject("Temporary GameObject (Sound)");	// Create the temp object
		AudioSource current_source = temp_audio.AddComponent<AudioSource>();		// Add an audio source
		current_source.clip = sound;												// Define the clip
											
		current_source.volume = GameManager.Instance.FxVolume;						// Set the volume
		current_source.pitch = 1.0f;												// Set the pitch
		current_source.maxDistance = 25;											// Set the max distance
		current_source.rolloffMode = AudioRolloffMode.Linear;						// Set the rolloff mode
		temp_audio.transform.position = spaceLocation;							// Define where it's played from
		// Play takes the delay in samples: 0.5 s of a 44100 Hz clip is 22050.
		current_source.Play((ulong)(delay * sound.frequency));
		// The object is destroyed once the delay plus the clip length has passed.
		GameObject.Destroy(temp_audio, current_source.clip.length + delay);				// Wait the length of the clip before destroying
	}

	public	void PlaySoundNumber(int soundNumber, Vector3 spaceLocation, float delay = 0.0f)
	{
		// Indices at or beyond the length of FXSound are ignored.
		if (soundNumber < FXSound.Length)
			PlaySound(FXSound[soundNumber], spaceLocation, delay);
		else
			return;
	}

}
