/*
 * Adds a water-ripple effect to the animal, then defers to the base update. The ripple child is
 * looked up by name while the field is null. While hidden, it has a 1-in-100 chance per frame to
 * appear and play, and it is hidden again once playback ends. Feeding follows the shared pattern,
 * with bonus slot 2 as its special item.
 */
using System;
using UnityEngine;
using Myfarm2013;

public class Plesio : Animal
{
	public Plesio ()
	{
	}
	
	// -------------
	public ParticleSystem FX_WaterRipple;
	
	
		// ----------------
	override public void UpdateAnimal (float currentTime)
	{
		// The lookup repeats each frame until a ParticleSystem is found.
		if(FX_WaterRipple == null)
			FX_WaterRipple = FindInChildren(gameObject,"FX_WaterRipple").gameObject.GetComponent<ParticleSystem>();
		
		if (FX_WaterRipple != null)  
		{
			if(FX_WaterRipple.gameObject.activeSelf==false)
			{
				if (_currentAnimation != Animal.Animation.Idle || _currentAnimation != Animal.Animation.Walk) 
				{
					// The integer Range excludes 100, so about one frame in 100 starts a ripple.
					if (UnityEngine.Random.Range (0, 100) == 0)
					{						
						FX_WaterRipple.gameObject.SetActive(true);
						FX_WaterRipple.Play();
					}
				}
			}
			else
			{
				// Hiding the finished effect makes it eligible for the random roll again.
				if(FX_WaterRipple.gameObject.activeSelf==true && FX_WaterRipple.isPlaying==false)
				{
					FX_WaterRipple.gameObject.SetActive(false);
				}
			}
		}
				
		// The base update runs after the ripple logic on every call.
		base.UpdateAnimal (currentTime);
	}
	
		// ----------------------------
	public override void Feed (int foodToGive)
	{
		if (foodToGive < Datas.numberFoods) 
		{
			if ((int)foodType == foodToGive) 
			{
				if(BonusActivate)
					BonusActivate =false;
					
				PlayAnim (Animal.Animation.Eat, true);
				GameManager.Instance.CurrentPlayer.Inventory.Consumables [foodToGive]--;
				
				UpdateClean (-20);
				UpdateFood (15); 
				UpdateHappiness (30);
			} 
			else
				GameManager.Instance.CurrentPlayer.MusicManager.play2DimensionsSound((int)Music.FxSoundTwoDimensions.WrongFood);
				
				
		} 
		else if (foodToGive - Datas.numberFoods == 2) 
		{
			PlayAnim (Animal.Animation.Eat, true);
			if(!BonusActivate)
				BonusActivate =true;
				
			// Bonus item numberFoods + 2 consumes ConsumablesBonus[2] and sets BonusActivate.
			GameManager.Instance.CurrentPlayer.Inventory.ConsumablesBonus [2]--;					
			
			UpdateClean (-20);
			UpdateFood (15); 
			UpdateHappiness (30);
		}
		else
			GameManager.Instance.CurrentPlayer.MusicManager.play2DimensionsSound((int)Music.FxSoundTwoDimensions.WrongFood);
	}
	
}
