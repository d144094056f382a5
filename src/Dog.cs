/*
 * Makes a dog that only idles: the feeding, care, hourly-check, upgrade, contamination and
 * leave-farm overrides are empty, so those calls have no effect. UpdateAnimal advances
 * HourCounter, matches the animation speed to TimeMultiplicator and replays idle by day while the
 * _idleTime set by Idle lasts. After that it has a 1-in-500 chance each call.
 */
using System;
using UnityEngine;

public class Dog : Animal
{
	public Dog ()
	{
	}

	override public void UpdateAnimal (float currentTime)
	{
		if (!_isInititialized) {
			return;
		}

		HourCounter += currentTime;

		animation [_animations [(int)_currentAnimation]].speed = GameManager.Instance.TimeMultiplicator;

		if (GameManager.Instance.CurrentPlayer.isNight () == false && _idleTime > 0) {
			PlayAnim (Animal.Animation.Idle, true);
		}

		// Counts down in scaled game time, so a faster game ends the idle sooner.
		_idleTime -= Time.deltaTime * GameManager.Instance.TimeMultiplicator;
		// The integer Range excludes 500, so this fires with a 1-in-500 chance per call.
		if (_idleTime < 0 && UnityEngine.Random.Range (0, 500) == 0) {
			PlayAnim (Animal.Animation.Idle, true);			
		}
	}
	
	override public void UpdateHappiness (int points)
	{
	}
	override public void Upgrade ()
	{
	}
	override public void DoHourlyCheck (int numberOfHours)
	{
	}
	override public void UpdateFood (int points)
	{
	}
	override public void UpdateClean (float points)
	{
	}
	override public void Feed (int foodToGive)
	{
	}
	override public void Cure (int foodToGive)
	{
	}
	override public void LeaveFarm ()
	{
	}
	override public void Wash (float value)
	{
	}
	override public void Contaminate (bool otherSpecies)
	{
	}
	
	override public void Idle ()
	{		
		_isWalking = false;
		
		if (GameManager.Instance.CurrentPlayer.isNight () == false) {
			// Idle lasts a random 2 to 15 seconds by day; at night the timer is left as it was.
			_idleTime = UnityEngine.Random.Range (2.0f, 15.0f);
			PlayAnim (Animal.Animation.Idle, true);
		}
	}
}
