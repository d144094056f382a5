/*
 * Simulates one farm animal in a Unity scene. Start lists the clip names from the Animation
 * component, attaches AnimalIcon and AnimalFX helpers, and shows the starting mood, sickness and
 * dirt indicators. Until Start has run, UpdateAnimal and PlayAnim do nothing. UpdateAnimal takes
 * an elapsed-time value and handles night sleep, wandering around AnimalSpot with obstacle probes,
 * whole-hour needs through DoHourlyCheck, and a sickness countdown. Food, happiness and
 * cleanliness stay within 0..100 through UpdateFood, UpdateHappiness and UpdateClean, and an
 * animal whose food or happiness reaches zero is queued in AnimalManager.animalsToKill. Shared
 * state lives in the GameManager, AnimalManager and MenuManager singletons.
 */
using UnityEngine;
using System.Collections.Generic;

public class Animal : MonoBehaviour
{
	/// <summary>
	/// Cast to int to index CurrentPlayer.AnimalFactorProduction in DoHourlyCheck, so the order of
	/// these values must match that array.
	/// </summary>
	public enum Type {								Compso,    Pterano, Parasauro, Velo,  Stego,   Plesio,       Triceratops,	Diplo,  Spino,  Trex, TrexGirl, Dog };
	/// <summary>
	/// Cast to int to index SoundFX, so SoundFX needs at least three clips in this order.
	/// </summary>
	public enum SoundAnimal   {						Eat,	Happy,	Production															 };
	/// <summary>
	/// Cast to int to index _animations. That list holds clip names in the order the Animation
	/// component enumerates them, so the clips on the prefab must be in this same order.
	/// </summary>
	public enum Animation    {						Idle,      Life,   Eat,        Walk,  Sleep,   Happy,     SleepIn,      SleepOut                       };
	/// <summary>
	/// Cast to int for DiseaseDisplay. Contagious spreads only to the same Type, while Epidemy
	/// spreads to any Type.
	/// </summary>
	public enum Sickness {Healthy = 0, Sick, Contagious, Epidemy}; 
	
	public Type             type                        = Type.Spino;
	/// <summary>
	/// Indexed by the current season. An entry of 0 blocks upgrades for that whole season, and
	/// other entries are hours between upgrades before scaling.
	/// </summary>
	public int[]            UpgradePeriod;
	public Datas.Consumables foodType = Datas.Consumables.Fish;
	/// <summary>
	/// Food must be strictly greater than this for an hourly upgrade to happen.
	/// </summary>
	public int              UpgradeFoodCondition;
	public float[]          UpgradePriceFactor;
	
	public int              Position;
	/// <summary>
	/// Index into Eyes for the closed-eye texture. The last entry of Eyes is always used for open
	/// eyes.
	/// </summary>
	public int              Color;
	/// <summary>
	/// happiness and food are ints kept in 0..100 by UpdateHappiness and UpdateFood. Reaching 0
	/// queues the animal to leave.
	/// </summary>
	public int              happiness                   = 50;
	public int              food                        = 50;
	/// <summary>
	/// Float in 0..100. It drives the dirt FX below 31 and the shader blend in UpdateClean.
	/// </summary>
	public float            clean                       = 100f;
	public int              UpgradeLevel                = 1;
	
	/// <summary>
	/// When set, DoHourlyCheck halves the upgrade period with integer division, e.g. 9 becomes 4.
	/// </summary>
	public bool             BonusActivate;
	public int              happinessFactor             = 100;
	/// <summary>
	/// Set in Start for Dog and TrexGirl. Contaminate never picks a Special animal as a target.
	/// </summary>
	public bool             IsSpecial;
	/// <summary>
	/// Set in Start for Dog. EyesManager then changes the two MeshRenderers eye_L and eye_R instead
	/// of one SkinnedMeshRenderer named eyes.
	/// </summary>
	public bool IsAnimalBonusInactive = false;

	public int updateHappiness = 1;
	
	public Texture[]        Icon;
	public Texture[]	    AlternateTexture;
	public Texture[]		Eyes;
	public GameObject       ChildWithTextureToChange;
	public GameObject       Halo;
	public AudioClip[] SoundFX;
	
	/// <summary>
	/// _isWalking is true from a successful Walk until arrival, a blocked probe, Idle, or an Eat
	/// animation. _idleTime counts down in game-speed-scaled seconds while idle.
	/// </summary>
	public bool             _isWalking;
	public float            _idleTime;
	
	/// <summary>
	/// HourCounter adds up the time passed to UpdateAnimal. The two HoursBefore counters add up
	/// whole hours, and _hoursToLoseFood is the number of hours per food-loss tick.
	/// </summary>
	public int              _hoursToLoseFood            = 6;
	public float            HourCounter;
	public int              HoursBeforeUpgrade          = 6;
	public int              HoursBeforeLosingFood       = 6;
	
	
	public float            WashFactor                  = .5f;
	public float            WalkingSpeed                = 1f;
	public float            AnimalSpotRadius            = 1f;
	
	/// <summary>
	/// While sick, SickCounter counts down in unscaled Time.deltaTime seconds. HasContaminated
	/// limits spreading to once per illness, and Cure resets it.
	/// </summary>
	public Sickness       sickness                    = Sickness.Healthy;
	public float            SickCounter;	
	public bool             HasContaminated             = false;
	
	/// <summary>
	/// Walk picks targets inside a square of half-width AnimalSpotRadius around this point.
	/// </summary>
	public Vector3          AnimalSpot;
	public float            _walkAnimLength             = 1f;		
	/// <summary>
	/// Per-animal flag that lasts across UpdateClean calls. It records that some non-Triceratops
	/// animal was not fully clean.
	/// </summary>
	public bool farmClean = false;
	public bool Vaccinated = false;
	/// <summary>
	/// Clip names filled in Start and indexed by (int)Animation.
	/// </summary>
	public List<string> _animations;

	public Animation    	_currentAnimation;
	public Vector3          _walkingDestination;
	public bool 			_isInititialized			= false;
	public bool 			_isHappy					= false;
	public bool eyesClose;

	
	public AnimalIcon       _animalIcon;
	public AnimalFX          _animalFx;

	/// <summary>
	/// Set whenever Eat plays. At night, Idle then plays SleepIn instead of Sleep and clears the
	/// flag.
	/// </summary>
	public bool playedAnimtionFeedNight = false;
	
	void Start()
	{
		// Resets the food-loss accumulator, so the first food loss comes a full _hoursToLoseFood
		// after this animal starts.
		HoursBeforeLosingFood = 0;
	
		_animations = new List<string>(); 
		if (animation != null)
		{	
			// Records every clip name in enumeration order, and keeps the length of the clip named
			// Walk.
			foreach(AnimationState animState in animation)
			{
				if(animState.name == "Walk")
				{
					_walkAnimLength = animState.length;
				}
				_animations.Add(animState.name); 
			}
		}		
		// Must be set before Idle, because PlayAnim returns early while the flag is false.
		_isInititialized = true;
		Idle();
		// The helpers are created here, so code that uses _animalIcon or _animalFx before Start
		// has run finds them null.
		_animalIcon = gameObject.AddComponent<AnimalIcon>();
		_animalIcon.parent = this;
		_animalIcon.IngameAssets = GameManager.Instance.CurrentPlayer.IngameAssets;
		
		_animalFx = gameObject.AddComponent<AnimalFX>();
		_animalFx.parent = this;
		_animalFx.IngameAssets = GameManager.Instance.CurrentPlayer.IngameAssets;
		
		// Shows at most one mood icon, and the lower of the two stats wins. For example, food 20
		// and happiness 25 gives min 20, which is not happiness, so icon 0 is shown. A tie such as
		// 25 and 25 gives icon 1.
		if(food <= 30 || happiness <= 30)
		{
			if(food <= 30 && happiness <= 30)
			{
				if(happiness == Mathf.Min(food,happiness))
				{
					_animalIcon.DisplayMoodIcon(1); //   happiness = sad
				}
				else
				{
					_animalIcon.DisplayMoodIcon(0); //   food = empty burger
				}				
			}
			else if (food <= 30)
			{
				_animalIcon.DisplayMoodIcon(0);
			}
			else if(happiness <= 30)
			{
				_animalIcon.DisplayMoodIcon(1);
			}			
		}
		
		if(sickness != Sickness.Healthy)
		{
			DiseaseDisplay((int)sickness);
		}
		
		if(type == Type.Dog)
		{
			IsAnimalBonusInactive = true;
		}

		// Plesio, Compso, Pterano and Velo never show dirt FX 0, whatever their clean value.
		if(clean <= 30 && type != Type.Plesio 
				&& type != Type.Compso && type != Type.Pterano && type != Type.Velo)
		{		
			_animalFx.DisplayAnimalFx(0);
		}
		
		if(type == Type.Dog || type == Type.TrexGirl)
		{
			IsSpecial = true;
		}
		_animalFx.DisplayAnimalFx(5);
	}

		
	
	
	public virtual void  UpdateAnimal(float currentTime)
	{		
		if(!_isInititialized)
		{
			return;
		}		

		// Pausing only stops the clips. Counters and movement below still advance on this call.
		if(GameManager.Instance.IsPaused)
			animation.Stop();

		HourCounter                    += currentTime;

		// Scales the current clip's playback speed with the game speed multiplier, so animations
		// match accelerated time.
		animation[_animations[(int)_currentAnimation]].speed = GameManager.Instance.TimeMultiplicator;
		// At night, Idle or Walk switches to SleepIn with closed eyes. The walking branch is
		// skipped, so movement stops even if _isWalking stays true.
		if(GameManager.Instance.CurrentPlayer.isNight())
		{
			if(_currentAnimation == Animation.Idle || _currentAnimation == Animation.Walk)
			{
				PlayAnim(Animation.SleepIn, true);
				EyesManager(true);
				
			}
		}
		else if(_isWalking)
		{
			if(type == Type.Plesio)
			{
				// Random.Range with int bounds excludes 20, so FX 4 has a 1 in 20 chance on each
				// walking call for a Plesio.
				int display = Random.Range(0, 20);
				if(display == 0)
				{
					_animalFx.DisplayAnimalFx(4);
				}
			}
			if(Vector3.Distance(transform.position, _walkingDestination) < 0.1f)
			{
				Idle();
			}
			else
			{
				// Casts a ray from half a unit above the animal straight down for one unit,
				// hitting only layer 11. It snaps y onto whatever it hits between +0.5 and -0.5 of
				// the current height.
				Vector3 groundStartSpot = transform.position + Vector3.up;
				Vector3 groundDir = transform.position - groundStartSpot;
				float groundCheckDist = groundDir.magnitude;
				Ray groundCaster= new Ray(transform.position - groundDir/2f, groundDir);
				RaycastHit groundInfo;
				LayerMask ground = 1 << 11;
				
				if(Physics.Raycast(groundCaster, out groundInfo, groundCheckDist, ground))
				{
					transform.position = new Vector3(transform.position.x, groundInfo.point.y, transform.position.z);
				}
				
				// Flattens the target to the animal's new height, so LookAt and the distance tests
				// work in the horizontal plane.
				_walkingDestination.y = transform.position.y;
				
				transform.LookAt(_walkingDestination, Vector3.up);
				Vector3 nextDirection = (_walkingDestination - transform.position);
				nextDirection.Normalize();
				// The step length is deltaTime × WalkingSpeed × TimeMultiplicator, because
				// nextDirection has length 1. With 0.02, 1 and 2 the step is 0.04. If only 0.03
				// remains, the animal snaps onto the destination instead of overshooting it.
				if(Vector3.Distance(transform.position, _walkingDestination) <= (nextDirection * Time.deltaTime *WalkingSpeed * GameManager.Instance.TimeMultiplicator).magnitude)
				{
					transform.position = _walkingDestination;	
				}
				else
				{
							
					transform.position = transform.position + nextDirection * Time.deltaTime * WalkingSpeed * GameManager.Instance.TimeMultiplicator;
				}	

				// Each child SphereCollider sends three short linecasts ahead: from its center,
				// and from points offset right and left. Any hit on an object outside this
				// animal's own root hierarchy calls Idle, which stops the walk.
				SphereCollider[] sphereColliders = gameObject.GetComponentsInChildren<SphereCollider>();
				foreach(SphereCollider s in sphereColliders)
				{
					#region checkBoxPosition
					RaycastHit checkHit;
					
					Vector3 checkPos = s.transform.position+s.center;
					Vector3 dir = _walkingDestination - transform.position;
					// Caps the probe at half a unit along the travel direction. Near the
					// destination, the remaining distance is used.
					if(dir.magnitude > nextDirection.magnitude * 0.5f)
					{
						dir = 0.5f * nextDirection;
					}
					Vector3 dirStep =checkPos+ dir;
					
					if(Physics.Linecast(checkPos, dirStep, out checkHit) && checkHit.transform.root != transform.root)
					{
						Idle();
					}
					#endregion
					
					#region checkBoxPosition Right
					// Crossing the travel direction with up gives a horizontal sideways axis. The
					// side probes sit 0.7 of the sphere radius, times the x scale, off the center
					// line.
					Vector3 lineDir = Vector3.Cross(nextDirection, Vector3.up);
					
					checkPos = s.transform.position+s.center + (lineDir * s.radius * transform.localScale.x * 0.7f);
					dirStep = checkPos + dir;
					if(Physics.Linecast(checkPos, dirStep, out checkHit) && checkHit.transform.root != transform.root)
					{
						Idle();
					}
					#endregion
					
					#region checkBoxPosition Left
					
					checkPos = s.transform.position+s.center - (lineDir * s.radius * transform.localScale.x * 0.7f);
					dirStep = checkPos + dir;
					if(Physics.Linecast(checkPos, dirStep, out checkHit) && checkHit.transform.root != transform.root)
					{
						Idle();
					}
					#endregion
					
				}
			}
		}
		else if(_currentAnimation == Animation.Idle)
		{
			_idleTime -= Time.deltaTime *GameManager.Instance.TimeMultiplicator;
			if(_idleTime < 0)
			{
				// Returns 0 or 1, so Life and Walk are equally likely. If Walk finds its path
				// blocked, the state stays Idle with a negative _idleTime, so it tries again on
				// the next call.
				int random = Random.Range(0, 2);
				if(random == 1)
				{
					PlayAnim(Animation.Life,true);
				}
				else
				{
					Walk();
				}
			}	
		}
		else if(_currentAnimation == Animation.Sleep)
		{
			PlayAnim(Animation.SleepOut, true);
			EyesManager(false);
		}

		
		// When no clip is playing, for example after Life or Happy ends, the animal goes back to
		// Idle. Idle also restarts the idle timer.
		if(!animation.isPlaying)
		{			
			Idle();
		}
		if(HourCounter > 1f)
		{
			// Only whole hours are passed, and the remainder is dropped when the counter resets.
			// For example, 2.7 gives DoHourlyCheck(2) and the 0.7 is lost.
			DoHourlyCheck((int)Mathf.Abs(HourCounter));
			HourCounter = 0;
		}
		
		
		if(sickness != Sickness.Healthy)
		{
			SickCounter  -= Time.deltaTime;
			if(SickCounter < 0)
			{
				//animaux meurt on la supprime
				LeaveFarm();
			}
			// When fewer than 30 seconds of illness remain, the animal spreads its sickness once.
			// Sick (Sickness.Sick) does not spread.
			if(!HasContaminated && SickCounter < 30)
			{
				HasContaminated = true;
				if(sickness == Sickness.Contagious)
				{
					Contaminate(false);
				}
				else if(sickness == Sickness.Epidemy)
				{
					Contaminate(true);
				}
				
			}
		}
		
	}
	
	
	
	public virtual void DoHourlyCheck(int numberOfHours)
	{
		// Both counters take the hours passed in. The food counter is cleared whenever a tick is
		// applied.
		HoursBeforeLosingFood += numberOfHours;
		HoursBeforeUpgrade    += numberOfHours;
		
		if(HoursBeforeLosingFood >= _hoursToLoseFood)
		{
			// Integer division gives the number of -5 food ticks. With _hoursToLoseFood 6 and 13
			// hours stored, there are 2 ticks for -10 food, and the leftover hour is dropped by
			// the reset.
			int numberOfAnimalTick = HoursBeforeLosingFood/_hoursToLoseFood;
			HoursBeforeLosingFood  = 0;

			UpdateFood(-5 * numberOfAnimalTick);
		}
		// The season period is scaled by a per-type percentage with integer math. A period of 12
		// at 150 gives 18, and BonusActivate then halves it to 9.
		int UpgradePeriodValue = UpgradePeriod[(int)GameManager.Instance.CurrentPlayer.CurrentSeason] * GameManager.Instance.CurrentPlayer.AnimalFactorProduction[(int)type] / 100 ;
		if(BonusActivate)
		{			
			UpgradePeriodValue = UpgradePeriodValue / 2;
		}
		
		
	
		
		if(HoursBeforeUpgrade   >= UpgradePeriodValue  && food > UpgradeFoodCondition
			&& UpgradePeriod[(int)GameManager.Instance.CurrentPlayer.CurrentSeason] != 0)
		{
			// The counter resets even when the animal is sick, so a sick animal loses that upgrade
			// cycle without producing.
			HoursBeforeUpgrade = 0;
			if(sickness == Sickness.Healthy)
			{
				Upgrade();
			}
		}
		
		
		if(food < 20)
		{
			UpdateHappiness(-5);
		}
		// Triceratops is exempt from the dirt penalty. On a farm that is at least 70% dirty it
		// gains 5 happiness instead of losing it.
		if(clean < 15 && type != Type.Triceratops)
		{
			UpdateHappiness(-1);
		}
		if(GameManager.Instance.CurrentPlayer._dirtPercentage >= 0.7f)
		{
			if(type == Type.Triceratops)
			{
				UpdateHappiness(5);
			}
			else
			{
				// For non-Triceratops animals on a dirty farm, this 10% cut comes in addition to
				// the one below. An excess animal can therefore lose 10% twice in one check, e.g.
				// 60 → 54 → 49 before the flat -5.
				if(AnimalManager.Instance.TestExcessAnimal(type, name))
				{
					UpdateHappiness(-happiness * 10 / 100);	
				}	
				UpdateHappiness(-5);
			}
		}
		
			
		if(AnimalManager.Instance.TestExcessAnimal(type, name))
		{
			UpdateHappiness(-happiness * 10 / 100);	
		}	
		
		
		// Same mood-icon selection as in Start, now using the values after this hour's changes.
		if(food <= 30 || happiness <= 30)
		{

			if(food <= 30 && happiness <= 30)
			{
				if(happiness == Mathf.Min(food,happiness))
				{
					_animalIcon.DisplayMoodIcon(1); //   happiness = sad
				}
				else
				{
					_animalIcon.DisplayMoodIcon(0); //   food = empty burger
				}				
			}
			else if (food <= 30)
			{
				_animalIcon.DisplayMoodIcon(0);
			}
			else if(happiness <= 30)
			{
				_animalIcon.DisplayMoodIcon(1);
			}			
		}
			
		// Tutorial message 15 is shown for a hungry but healthy Compso until its display count
		// reaches the maximum for that message.
		if(food < 20 && food > 0 && happiness > 0 && type == Type.Compso
			&& sickness == Sickness.Healthy && GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[15] < GameManager.Instance.CurrentPlayer.DidacticielMessagesMaxDisplay[15] 
				&& !MenuManager.Instance.MessageDisplayed)
		{
			GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[15]++;
			MenuManager.Instance.OpenTutorialWindow(LocalizationManager.Instance.GetString(Datas.SpecialExpressionMessage[2]) + " " + LocalizationManager.Instance.GetString(Datas.DidacticielMessage[15]), 0, false, 2,false);

		}		

}
	
	
	public virtual void PlayAnim(Animation anim, bool blend)
	{
		if(!_isInititialized)
		{
			return;
		}
		
		if(blend)
		{
		// Crossfades over 0.3 seconds. Any anim value whose int is beyond the clips found in Start
		// would fall outside _animations.
		animation.CrossFade(_animations[(int)anim], 0.3f);
		}
		else
		{
			animation.Play(_animations[(int)anim]);
		}
		
		_currentAnimation = anim;
		
		// Starting to eat ends a walk, so UpdateAnimal stops moving the animal toward its
		// destination.
		if(_isWalking && anim == Animation.Eat)
		{
			_isWalking = false;
		}

		//Sound animal
		if(anim == Animation.Eat)
		{
			playedAnimtionFeedNight = true;
			GameManager.Instance.CurrentPlayer.MusicManager.PlaySound(SoundFX[(int)SoundAnimal.Eat], transform.position);
		}
		else if(anim == Animation.Happy)
		{
			GameManager.Instance.CurrentPlayer.MusicManager.PlaySound(SoundFX[(int)SoundAnimal.Happy], transform.position);
		}

	}
	
	
	public virtual void Upgrade()			
	{ 
		int oldUpgradeLevel = UpgradeLevel;
		bool goToAnimal = false;		
		// Compso, Parasauro, Velo, Stego and Diplo produce: each shows a production icon and gives
		// 5 XP. Pterano, Plesio, Triceratops, Spino and Trex grow, raising UpgradeLevel to at most
		// 3 and focusing the camera. TrexGirl and Dog reach only the shared steps after the
		// switch.
		switch(type)
		{
			case Animal.Type.Compso:
				_animalIcon.DisplayProductionIcon(1);
				GameManager.Instance.CurrentPlayer.AddXP(5);
				// Message 18 needs Production[1] above 12, the time since the last tutorial
				// message above the interval, and no other message open.
				if(GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[18] <  GameManager.Instance.CurrentPlayer.DidacticielMessagesMaxDisplay[18] && GameManager.Instance.CurrentPlayer.Inventory.Production[1] > 12 
						&& GameManager.Instance.CurrentPlayer.timerDidacticielDisplayMessage > GameManager.Instance.CurrentPlayer.intervallBetweenDidacticielMessage && !MenuManager.Instance.MessageDisplayed)
				{
					GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[18]++;
					MenuManager.Instance.OpenTutorialWindow(LocalizationManager.Instance.GetString(Datas.DidacticielMessage[18]), 0, false, 2,false);
				}
				// During the intro tutorial, when text 10 is showing, this production completes
				// the step the tutorial is waiting for.
				if(MenuManager.Instance.IsplayingIntroTuto && MenuManager.Instance.CurrentTuto != null && MenuManager.Instance.CurrentTuto.textNumber == 10)		// ramassage de nourriture
				{
					MenuManager.Instance.CurrentTuto.firstTutoActionWaiting = false;
				}				
				break;
			case Animal.Type.Pterano:
				if(UpgradeLevel < 3)
				{
					goToAnimal = true;
					UpgradeLevel++;
					_animalIcon.DisplayUpgradeIcon();
					_animalFx.DisplayAnimalFx(3);
					if(UpgradeLevel == 3)
					{
						// Counts level-3 Pteranos across the farm. The message needs more than
						// one, while Triceratops needs at least one and Spino at least two.
						int NumberOfPauvreOiseau = 0;
						foreach(Animal animalP in AnimalManager.Instance.animals)
						{
							if(animalP.type == Type.Pterano && animalP.UpgradeLevel == 3)
							{
								NumberOfPauvreOiseau++;
							}
						}
						if(GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[19] < GameManager.Instance.CurrentPlayer.DidacticielMessagesMaxDisplay[19] &&  NumberOfPauvreOiseau > 1
								&& GameManager.Instance.CurrentPlayer.timerDidacticielDisplayMessage > GameManager.Instance.CurrentPlayer.intervallBetweenDidacticielMessage && !MenuManager.Instance.MessageDisplayed)
						{

							GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[19]++;
							MenuManager.Instance.OpenTutorialWindow(LocalizationManager.Instance.GetString(Datas.DidacticielMessage[19]), 0, false, 2,false);
						}
						
					}
				}
				break;
			case Animal.Type.Parasauro:
				_animalIcon.DisplayProductionIcon(0);
				GameManager.Instance.CurrentPlayer.AddXP(5);
				if(GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[20] < GameManager.Instance.CurrentPlayer.DidacticielMessagesMaxDisplay[20]&& GameManager.Instance.CurrentPlayer.Inventory.Production[0] > 10
						&& GameManager.Instance.CurrentPlayer.timerDidacticielDisplayMessage > GameManager.Instance.CurrentPlayer.intervallBetweenDidacticielMessage && !MenuManager.Instance.MessageDisplayed)
				{
					GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[20]++;
					MenuManager.Instance.OpenTutorialWindow(LocalizationManager.Instance.GetString(Datas.DidacticielMessage[20]), 0, false, 2,false);
				}
				break;
			
			case Animal.Type.Velo:
					_animalIcon.DisplayProductionIcon(2);
					GameManager.Instance.CurrentPlayer.AddXP(5);
					if(GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[21] < GameManager.Instance.CurrentPlayer.DidacticielMessagesMaxDisplay[21] && GameManager.Instance.CurrentPlayer.Inventory.Production[2] > 10
							&& GameManager.Instance.CurrentPlayer.timerDidacticielDisplayMessage > GameManager.Instance.CurrentPlayer.intervallBetweenDidacticielMessage && !MenuManager.Instance.MessageDisplayed)
					{
						GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[21]++;
						MenuManager.Instance.OpenTutorialWindow(LocalizationManager.Instance.GetString(Datas.DidacticielMessage[21]), 0, false, 2,false);
					}
					break;
			case Animal.Type.Stego:
				_animalIcon.DisplayProductionIcon(4);
				GameManager.Instance.CurrentPlayer.AddXP(5);
				if(GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[22] < GameManager.Instance.CurrentPlayer.DidacticielMessagesMaxDisplay[22] && GameManager.Instance.CurrentPlayer.Inventory.Production[4] > 8
						&& GameManager.Instance.CurrentPlayer.timerDidacticielDisplayMessage > GameManager.Instance.CurrentPlayer.intervallBetweenDidacticielMessage && !MenuManager.Instance.MessageDisplayed)
				{
					GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[22]++;
					MenuManager.Instance.OpenTutorialWindow(LocalizationManager.Instance.GetString(Datas.DidacticielMessage[22]), 0, false, 2,false);
				}
				break;
			case Animal.Type.Plesio:			
				if(UpgradeLevel < 3)
				{
					goToAnimal = true;
					UpgradeLevel++;
					_animalIcon.DisplayUpgradeIcon();
					_animalFx.DisplayAnimalFx(3);
					if(UpgradeLevel == 3)
					{
						int NumberOfPlesio = 0;
						foreach(Animal animalP in AnimalManager.Instance.animals)
						{
							if(animalP.type == Type.Plesio && animalP.UpgradeLevel == 3)
							{
								NumberOfPlesio++;
							}
						}
						if(GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[23] < GameManager.Instance.CurrentPlayer.DidacticielMessagesMaxDisplay[23] &&  NumberOfPlesio > 1
								&& GameManager.Instance.CurrentPlayer.timerDidacticielDisplayMessage > GameManager.Instance.CurrentPlayer.intervallBetweenDidacticielMessage && !MenuManager.Instance.MessageDisplayed)
						{
							GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[23]++;
							MenuManager.Instance.OpenTutorialWindow(LocalizationManager.Instance.GetString(Datas.DidacticielMessage[23]), 0, false, 2,false);
						}
						
					}
				}
				break;
			case Animal.Type.Triceratops:
				if(UpgradeLevel < 3)
				{
					goToAnimal = true;
					UpgradeLevel++;
					_animalIcon.DisplayUpgradeIcon();	
					_animalFx.DisplayAnimalFx(3);
					if(UpgradeLevel == 3)
					{
						int NumberOfTrike = 0;
						for(int i = 0; i < AnimalManager.Instance.animals.Count; i++)
						{
							Animal animalP = AnimalManager.Instance.animals[i];
							if(animalP.type == Type.Triceratops && animalP.UpgradeLevel == 3)
							{
								NumberOfTrike++;
							}
						}
						if(GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[24] < GameManager.Instance.CurrentPlayer.DidacticielMessagesMaxDisplay[24] &&  NumberOfTrike >= 1
								&& GameManager.Instance.CurrentPlayer.timerDidacticielDisplayMessage > GameManager.Instance.CurrentPlayer.intervallBetweenDidacticielMessage && !MenuManager.Instance.MessageDisplayed)
						{
							GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[24]++;
							MenuManager.Instance.OpenTutorialWindow(LocalizationManager.Instance.GetString(Datas.SpecialExpressionMessage[2]) + " " + LocalizationManager.Instance.GetString(Datas.DidacticielMessage[24]), 0, false, 2,false);
						}
					}
				}
				break;
			
			case Animal.Type.Diplo:
				_animalIcon.DisplayProductionIcon(3);
				GameManager.Instance.CurrentPlayer.AddXP(5);
				if(GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[25] < GameManager.Instance.CurrentPlayer.DidacticielMessagesMaxDisplay[25] && GameManager.Instance.CurrentPlayer.Inventory.Production[3] > 8
						&& GameManager.Instance.CurrentPlayer.timerDidacticielDisplayMessage > GameManager.Instance.CurrentPlayer.intervallBetweenDidacticielMessage && !MenuManager.Instance.MessageDisplayed)
				{
					GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[25]++;
					MenuManager.Instance.OpenTutorialWindow(LocalizationManager.Instance.GetString(Datas.DidacticielMessage[25]), 0, false, 2,false);
				}
				break;
			
			case Animal.Type.Spino:
				if(UpgradeLevel < 3)
				{
					goToAnimal = true;
					UpgradeLevel++;
					_animalIcon.DisplayUpgradeIcon();	
					
					if(UpgradeLevel == 3 )
					{
						int numberOfSpino = 0;
						foreach(Animal s in AnimalManager.Instance.animals)
						{
							if(s.type == Type.Spino && s.UpgradeLevel == 3)
							{
								numberOfSpino++;
							}
						}
						if(GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[26] < GameManager.Instance.CurrentPlayer.DidacticielMessagesMaxDisplay[26] && numberOfSpino >= 2
								&& GameManager.Instance.CurrentPlayer.timerDidacticielDisplayMessage > GameManager.Instance.CurrentPlayer.intervallBetweenDidacticielMessage && !MenuManager.Instance.MessageDisplayed)
						{
							GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[26]++;
							MenuManager.Instance.OpenTutorialWindow(LocalizationManager.Instance.GetString(Datas.SpecialExpressionMessage[2]) + " " + LocalizationManager.Instance.GetString(Datas.DidacticielMessage[26]), 0, false, 2,false);
						}
					}
				}
				break;	
			
			case Animal.Type.Trex:
				if(UpgradeLevel < 3)
				{
					goToAnimal = true;
					UpgradeLevel++;
					_animalIcon.DisplayUpgradeIcon();
					_animalFx.DisplayAnimalFx(3);
					if(GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[27] < GameManager.Instance.CurrentPlayer.DidacticielMessagesMaxDisplay[27] && UpgradeLevel == 3
							&& GameManager.Instance.CurrentPlayer.timerDidacticielDisplayMessage > GameManager.Instance.CurrentPlayer.intervallBetweenDidacticielMessage && !MenuManager.Instance.MessageDisplayed)
					{
						GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[27]++;
						MenuManager.Instance.OpenTutorialWindow(LocalizationManager.Instance.GetString(Datas.DidacticielMessage[27]), 0, false, 2,false);
					}
				}
				break;
			
			default :
				break;
		}
				
		if(goToAnimal)
		{	
			Camera.main.GetComponent<CameraController>().Focus(transform.position);
		}
			
		// An animal in any sleep animation upgrades silently, without the production sound or the
		// Happy animation.
		if(_currentAnimation != Animation.Sleep && _currentAnimation != Animation.SleepIn 
			&& _currentAnimation != Animation.SleepOut)
		{
			_isWalking = false;
			//Sound animal
			GameManager.Instance.CurrentPlayer.MusicManager.PlaySound(SoundFX[(int)SoundAnimal.Production], transform.position);
			PlayAnim(Animation.Happy,true);
		}

		// The scale rises by 0.9 per level: 2.7, then 3.6, then 4.5. The first time any animal
		// reaches level 3, tutorial message 17 is shown.
		if(oldUpgradeLevel != UpgradeLevel)
		{
			if(UpgradeLevel == 1)
			{
				transform.localScale = new Vector3(2.7f, 2.7f, 2.7f);
			}
			else if (UpgradeLevel == 2)
			{
				transform.localScale = new Vector3(3.6f, 3.6f, 3.6f);
			}
			else if (UpgradeLevel == 3)
			{
				transform.localScale = new Vector3(4.5f, 4.5f, 4.5f);
			}
			if(UpgradeLevel == 3 && GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[17] < GameManager.Instance.CurrentPlayer.DidacticielMessagesMaxDisplay[17])
			{
				GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[17]++;
				MenuManager.Instance.OpenTutorialWindow(LocalizationManager.Instance.GetString(Datas.DidacticielMessage[17]), 0, false, 1,true);

			}
		}

		
	}
	#region happiness et food
	/// <summary>
	/// Applies modifiers in a fixed order, with int casts that truncate toward zero. In Autumn, -5
	/// becomes -6, and Buildings[14] then makes it -420/100 = -4. A gain of +30 becomes +36 with
	/// Buildings[13], then 54 for a Pterano with Buildings[10], or 72 for a Velo with
	/// Buildings[17].
	/// </summary>
	public virtual void UpdateHappiness(int points)
	{
		if(points < 0)
		{
			if(GameManager.Instance.CurrentPlayer.CurrentSeason == Datas.Seasons.Autumn)
			{
				points = (int)(points * 1.3f);
			}
		}
		
		if(points > 0)
		{
			if(GameManager.Instance.CurrentPlayer.Inventory.Buildings[13] != null)
			{
				points = (int)(points * 1.2f);
			}
		}
		
		if(points > 0)
		{
			if(GameManager.Instance.CurrentPlayer.Inventory.Buildings[10] != null && type == Type.Pterano )
			{
				points = (int)(points * 1.5f);
			}
		}
		
		if(points > 0)
		{
			if(GameManager.Instance.CurrentPlayer.Inventory.Buildings[17] != null && type == Type.Velo)
			{
				points = points * 2;
			}
		}
		
		if(points < 0)
		{
			if(GameManager.Instance.CurrentPlayer.Inventory.Buildings[14] != null)
			{
				points = (points * 70) / 100;
			}
		}
		
		
		// The icon checks use the modified points.
		if(happiness <= 30 && food > 30 && happiness + points > 30)
		{
			_animalIcon.DisplayMoodIcon(-1);
		}
		else if(happiness + points <= 30 && happiness <= 30)
		{
			if(happiness == Mathf.Min(food,happiness))
			{
				_animalIcon.DisplayMoodIcon(1); //   happiness = sad
			}
			else
			{
				_animalIcon.DisplayMoodIcon(0); //   food = empty burger
			}				
		}
		
		
		
		happiness                  += points;

		// Clamps to 0..100. Hitting 0 queues the animal to leave, though the rest of this method
		// still runs.
		if(happiness > 100)
		{
			happiness = 100;
		}
		else if(happiness <= 0)
		{

			happiness = 0;
			LeaveFarm();
		}		
		
		if(happiness < 20 && sickness == Sickness.Healthy && happiness > 0 &&  AnimalManager.Instance.animalsToKill.Count == 0 
			&& GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[1] < GameManager.Instance.CurrentPlayer.DidacticielMessagesMaxDisplay[1] && GameManager.Instance.CurrentPlayer.timerDidacticielDisplayMessage > GameManager.Instance.CurrentPlayer.intervallBetweenDidacticielMessage && !MenuManager.Instance.MessageDisplayed)
		{
			GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[1]++;
			// Random.Range(3,5) with int bounds picks expression 3 or 4.
			MenuManager.Instance.OpenTutorialWindow(LocalizationManager.Instance.GetString(Datas.SpecialExpressionMessage[Random.Range(3,5)]) + " " + LocalizationManager.Instance.GetString(Datas.DidacticielMessage[1]), 20, false, 3);

			Camera.main.GetComponent<CameraController>().Focus(transform.position);	
			GameManager.Instance.CurrentPlayer.MusicManager.play2DimensionsSound((int)Music.FxSoundTwoDimensions.Hungry2);

		}


		// On every call that leaves happiness between 1 and 14, the camera centres on the animal,
		// the switcher selects it by list index, and game speed resets to 1.
		if(happiness < 15 && happiness > 0)
		{
			Camera.main.GetComponent<CameraController>().Focus(transform.position);
			GameManager.Instance.CurrentPlayer.AnimalSwitcher._navigationIndex = AnimalManager.Instance.animals.FindIndex(b=>b.Equals(this));
			GameManager.Instance.TimeMultiplicator = 1f;
			GameManager.Instance.CurrentPlayer.MusicManager.play2DimensionsSound((int)Music.FxSoundTwoDimensions.Hungry2);
		}
	}
	
	
	
	
	public virtual void UpdateFood(int points)
	{
		// Unlike UpdateHappiness, the icon is chosen before the Autumn scaling, using the unscaled
		// points.
		if(food <= 30 && happiness > 30 && food + points > 30)
		{
			_animalIcon.DisplayMoodIcon(-1);
		}
		else if(food + points <= 30 && happiness <= 30)
		{
			if(happiness == Mathf.Min(food,happiness))
			{
				_animalIcon.DisplayMoodIcon(1); //   happiness = sad
			}
			else
			{
				_animalIcon.DisplayMoodIcon(0); //   food = empty burger
			}				
		}
		
		if(points < 0)
		{
		// Losses grow by 20% in Autumn, with the int cast truncating: -5 becomes -6 and -10
		// becomes -12.
		if(GameManager.Instance.CurrentPlayer.CurrentSeason == Datas.Seasons.Autumn)
			{
				points = (int)(points * 1.2f);
			}
		}
		
		food += points;
		if(food > 100) 
		{
			food = 100;
		}
		else if(food <= 0) 
		{
			food = 0;
			LeaveFarm();		
		} 
		
		if(food < 20 && food > 0 && sickness == Sickness.Healthy && AnimalManager.Instance.animalsToKill.Count == 0
			&& GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[0] < GameManager.Instance.CurrentPlayer.DidacticielMessagesMaxDisplay[0] && GameManager.Instance.CurrentPlayer.timerDidacticielDisplayMessage > GameManager.Instance.CurrentPlayer.intervallBetweenDidacticielMessage && !MenuManager.Instance.MessageDisplayed)
		{
			GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[0]++;
			MenuManager.Instance.OpenTutorialWindow(LocalizationManager.Instance.GetString(Datas.SpecialExpressionMessage[Random.Range(3,5)]) + " " + LocalizationManager.Instance.GetString(Datas.DidacticielMessage[0]), 20, false, 3);
			
			Camera.main.GetComponent<CameraController>().Focus(transform.position);	
			GameManager.Instance.CurrentPlayer.MusicManager.play2DimensionsSound((int)Music.FxSoundTwoDimensions.Hungry2);

		}
		

		// The same alert as for low happiness: camera focus, switcher selection, speed reset and
		// sound, on every call that leaves food between 1 and 14.
		if(food < 15 && food > 0)
		{
			Camera.main.GetComponent<CameraController>().Focus(transform.position);
			GameManager.Instance.CurrentPlayer.MusicManager.play2DimensionsSound((int)Music.FxSoundTwoDimensions.Hungry2);
			GameManager.Instance.CurrentPlayer.AnimalSwitcher._navigationIndex = AnimalManager.Instance.animals.FindIndex(b=>b.Equals(this));
			GameManager.Instance.TimeMultiplicator = 1f;
		}
	}
	#endregion
	
	public virtual void UpdateClean(float points)
	{
		bool animalClean = true;
		if(clean == 100f)
			animalClean =  true;
		
		clean                      += points;
		
		// FX 1 shows on any positive wash or gain, and FX 2 also shows when cleanliness reaches
		// 100.
		if(_animalFx != null && points > 0)
		{
			_animalFx.DisplayAnimalFx(1);
		}
		
		if(clean >= 100)
		{
			if(points > 0f && _animalFx != null)
			{
				_animalFx.DisplayAnimalFx(2);
			}

			clean = 100;
			// Checks every other animal except Triceratops. The 20 XP is paid when a call that
			// reaches 100 finds them all at exactly 100 while farmClean is still set from an
			// earlier call, and the flag is then cleared.
			for(int i = 0; i < AnimalManager.Instance.animals.Count; i++)
			{
				Animal animal = AnimalManager.Instance.animals[i];
				if(animal.type != Animal.Type.Triceratops && animal.clean != 100)
				{
					animalClean = false;
					farmClean = true;
				}
			}
			if(animalClean && farmClean)
			{
				GameManager.Instance.CurrentPlayer.AddXP(20);
				farmClean = false;
			}
		}
		else if(clean <= 0)
		{
			 clean = 0;
		}
		
		// The shader blend grows as cleanliness falls: 1 - (clean/100)². Clean 100 gives 0, 50
		// gives 0.75, and 0 gives 1.
		ChildWithTextureToChange.renderer.material.SetFloat("_Blend", 1 - Mathf.Pow(clean / 100, 2)); 
		
		if(GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[14] < GameManager.Instance.CurrentPlayer.DidacticielMessagesMaxDisplay[14] && clean < 20 && GameManager.Instance.CurrentPlayer.timerDidacticielDisplayMessage > GameManager.Instance.CurrentPlayer.intervallBetweenDidacticielMessage && !MenuManager.Instance.MessageDisplayed)
		{
			GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[14]++;
			MenuManager.Instance.OpenTutorialWindow(LocalizationManager.Instance.GetString(Datas.SpecialExpressionMessage[Random.Range(3,5)]) + " " + LocalizationManager.Instance.GetString(Datas.DidacticielMessage[14]), 20, false, 3);
		}
		
		// During the intro tutorial, when text 8 is showing, a fully clean Compso closes the open
		// menu and completes that step.
		if(type == Animal.Type.Compso && clean >= 100
			&& MenuManager.Instance.IsplayingIntroTuto && MenuManager.Instance.CurrentTuto != null && MenuManager.Instance.CurrentTuto.textNumber == 8)		// nettoyage
		{
			GameManager.Instance.CurrentPlayer.BottomBar.CloseCurrentMenu();
			MenuManager.Instance.CurrentTuto.firstTutoActionWaiting = false;
		}
		
		if(clean <= 30 && _animalFx!= null && type != Type.Plesio 
				&& type != Type.Compso && type != Type.Pterano && type != Type.Velo)
		{		
			_animalFx.DisplayAnimalFx(0);
		}
		// Clears the dirt FX once cleanliness is above 30 again, but only if effect 0 is currently
		// listed.
		if(clean > 30 && _animalFx!= null && _animalFx.FXNumber.Contains(0))
		{
			_animalFx.DisplayAnimalFx(-1);
		}
	}
	
	
	public virtual void Feed(int foodToGive)
	{
		// Indices below Datas.numberFoods are ordinary foods that must equal foodType as an int. A
		// match costs one item and 20 cleanliness, and gives +15 food and +30 happiness before the
		// happiness modifiers.
		if(foodToGive < Datas.numberFoods)
		{
			if((int)foodType == foodToGive)
			{
				PlayAnim(Animation.Eat, true);
				GameManager.Instance.CurrentPlayer.Inventory.Consumables[foodToGive]--;
				UpdateClean(-20f);
				UpdateFood(15);
				UpdateHappiness(30);
			}
			else
			{
				GameManager.Instance.CurrentPlayer.MusicManager.play2DimensionsSound((int)Music.FxSoundTwoDimensions.WrongFood);
			}
		}
		else if(foodToGive - Datas.numberFoods == 3)
		{
			if((int)foodType == 0)
			{	
					PlayAnim(Animation.Eat, true);
					GameManager.Instance.CurrentPlayer.Inventory.ConsumablesBonus[foodToGive - Datas.numberFoods]--;
					UpdateClean(-20f);
					UpdateFood(100);
					UpdateHappiness(100);
			}
			else
			{
				GameManager.Instance.CurrentPlayer.MusicManager.play2DimensionsSound((int)Music.FxSoundTwoDimensions.WrongFood);
			}
				
		}
		else
		{
			GameManager.Instance.CurrentPlayer.MusicManager.play2DimensionsSound((int)Music.FxSoundTwoDimensions.WrongFood);
		}
		
		
		// This check runs on every Feed call, including wrong food, and tests only Consumables[0].
		if(GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[10] < GameManager.Instance.CurrentPlayer.DidacticielMessagesMaxDisplay[10]
				&& GameManager.Instance.CurrentPlayer.Inventory.Consumables[0] == 0 && !MenuManager.Instance.MessageDisplayed)
		{
			GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed[10]++;
			MenuManager.Instance.OpenTutorialWindow(LocalizationManager.Instance.GetString(Datas.DidacticielMessage[10]), 0, false, 2);
		}
	}
	
	
	
	public virtual void Cure(int foodToGive)
	{
		// Saved so the bonus check below can tell whether this call actually cured anything.
		int curedBefore = AnimalManager.Instance.numberAnimalCured;
		// An index below Consumables.Count - numberFoods cures only if it equals foodType. The
		// index exactly at that count cures any sickness and also sets Vaccinated. Curing restores
		// SickCounter to 60 and lets the animal spread a future illness again.
		if(foodToGive < GameManager.Instance.CurrentPlayer.Inventory.Consumables.Count - Datas.numberFoods)
		{
			if((int)foodType == foodToGive)
			{
				SickCounter   = 60f;
				sickness      = Sickness.Healthy;
				HasContaminated = false;
				AnimalManager.Instance.numberAnimalCured++;
				DiseaseDisplay(-1);
			}
		}
		else if(foodToGive == GameManager.Instance.CurrentPlayer.Inventory.Consumables.Count - Datas.numberFoods)
		{
			SickCounter  	= 60f;
			sickness 		= Sickness.Healthy;
			HasContaminated = false;
			AnimalManager.Instance.numberAnimalCured++;
			DiseaseDisplay(-1);
			Vaccinated = true;
		}
		// Every tenth cure gives a bonus item, once: a call that cures nothing gives none.
		if(AnimalManager.Instance.numberAnimalCured % 10 == 0 && AnimalManager.Instance.numberAnimalCured != curedBefore)
		{
			GameManager.Instance.CurrentPlayer.Inventory.ConsumablesBonus[4]++;
			GameManager.Instance.CurrentPlayer.Inventory.BonusActive[4] = true;
		}
	}
	
	public virtual void Wash(float value)
	{		
		// Scales the wash amount, so 40 with the default factor 0.5 adds 20 cleanliness.
		UpdateClean(value *WashFactor);
	}
	
	/// <summary>
	/// Linear scan for the nearest other animal. With otherSpecies false, only animals of the same
	/// Type are considered.
	/// </summary>
	public virtual void	 Contaminate(bool otherSpecies)	
	{
		Animal animalClosest = null;
		float closestDistance = Mathf.Infinity;
		for(int i = 0; i < AnimalManager.Instance.animals.Count; i++)
		{
			Animal animal = AnimalManager.Instance.animals[i];
			// A vaccinated target is protected. A Special animal is never chosen.
			if(otherSpecies || (!otherSpecies && animal.type == type))
			{
				if(animal.Vaccinated == false)
				{
					float distance = Vector3.Distance(transform.position, animal.transform.position);
					if(animal != this && distance < closestDistance && !animal.IsSpecial)
					{
						animalClosest = animal;
						closestDistance = distance;
					}
				}
			}
		}
		
		if(animalClosest != null)
		{
			// Only sickness and the icon change. The target keeps its current SickCounter and
			// HasContaminated values.
			animalClosest.sickness = sickness;
			animalClosest.DiseaseDisplay((int)sickness);
		}
	}
	
	public virtual void LeaveFarm()	
	{
		// Only queues the animal. Removal happens wherever AnimalManager processes animalsToKill.
		AnimalManager.Instance.animalsToKill.Add(this);
	}
	
	public virtual void Walk()
	{
		// Picks a random point in the square around AnimalSpot. Pteranos aim 0.25 higher. This
		// needs a SphereCollider on this same GameObject.
		Vector3 destination = AnimalSpot;
		SphereCollider sC = gameObject.GetComponent<SphereCollider>();
		
		destination.x = AnimalSpot.x + Random.Range(-AnimalSpotRadius, AnimalSpotRadius);
		destination.y = AnimalSpot.y;
		if(type == Type.Pterano)
		{
			destination.y = AnimalSpot.y + 0.25f;
		}
		destination.z = AnimalSpot.z + Random.Range(-AnimalSpotRadius, AnimalSpotRadius);
		
		Vector3 FWP = transform.position + Vector3.up * sC.radius * 1f;
		// Both ends are raised by the sphere radius. Any collider between them, on any layer,
		// cancels the walk and leaves the current state unchanged.
		if(!Physics.Linecast(FWP, destination + Vector3.up * sC.radius * 1f))
		{
			_walkingDestination = destination;
			PlayAnim(Animation.Walk, true);
			
			transform.LookAt(destination, Vector3.up);
			_isWalking = true;
		}
	}
	
	public virtual void Idle()
	{
		_isWalking = false;
		// By day the idle time is a random float from 2 to 15. At night the animal sleeps, playing
		// SleepIn first if it has just eaten, otherwise Sleep with closed eyes.
		if(!GameManager.Instance.CurrentPlayer.isNight())
		{
			_idleTime = Random.Range(2f, 15f);
			PlayAnim(Animation.Idle, true);
			if(playedAnimtionFeedNight)
			{
				playedAnimtionFeedNight = false;
			}
		}
		else if(playedAnimtionFeedNight)
		{
			PlayAnim(Animation.SleepIn, true);
			playedAnimtionFeedNight = false;
		}
		else
		{
			PlayAnim(Animation.Sleep, true);
			EyesManager(true);
		}
	}
	
	/// <summary>
	/// The code passed in is (int)sickness, or -1 after a cure.
	/// </summary>
	public void DiseaseDisplay(int numberDisease)
	{
		_animalIcon.DisplayDiseaseIcon(numberDisease);
	}
	
	/// <summary>
	/// Closed eyes use Eyes[Color] and open eyes use the last entry in Eyes. The named children
	/// must exist, because the result of FindInChildren is used without a null check.
	/// </summary>
	public void EyesManager(bool close)
	{
		if(close)
		{
			eyesClose = true;
			if(IsAnimalBonusInactive)
			{
				FindInChildren(gameObject, "eye_L").GetComponent<MeshRenderer>().material.mainTexture = Eyes[Color];
				FindInChildren(gameObject, "eye_R").GetComponent<MeshRenderer>().material.mainTexture = Eyes[Color];
			}
			else
			{
				FindInChildren(gameObject, "eyes").GetComponent<SkinnedMeshRenderer>().material.mainTexture = Eyes[Color];
			}
		}
		else
		{
			eyesClose = false;
			if(IsAnimalBonusInactive)
			{
				FindInChildren(gameObject, "eye_L").GetComponent<MeshRenderer>().material.mainTexture = Eyes[Eyes.Length-1];
				FindInChildren(gameObject, "eye_R").GetComponent<MeshRenderer>().material.mainTexture = Eyes[Eyes.Length-1];
			}
			else
			{
				FindInChildren(gameObject, "eyes").GetComponent<SkinnedMeshRenderer>().material.mainTexture = Eyes[Eyes.Length-1];
			}
		}
	}
	
	/// <summary>
	/// Searches go itself and its active descendants in GetComponentsInChildren order, and returns
	/// the first exact name match or null. Inactive children are skipped by default.
	/// </summary>
	public GameObject FindInChildren(GameObject go, string name){
		Transform[] tab = go.GetComponentsInChildren<Transform>();
		foreach(Transform t in tab){
			if(t.gameObject.name == name){
				return t.gameObject;
			}
		}
		return null;
	}
}
