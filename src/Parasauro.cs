/*
 * Sets Parasauro feeding rules. Its own normal food costs one consumable and 20 cleanliness, adds
 * 15 food and 30 happiness, and clears BonusActivate. Bonus item numberFoods + 1 gives the same
 * gains from ConsumablesBonus[1] and sets BonusActivate. Any other value plays the wrong-food
 * sound.
 */
using UnityEngine;
using Myfarm2013;

public class Parasauro : Animal
{
	public Parasauro ()
	{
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
		else if (foodToGive - Datas.numberFoods == 1) 
		{
			PlayAnim (Animal.Animation.Eat, true);
			if(!BonusActivate)
				BonusActivate =true;
				
			GameManager.Instance.CurrentPlayer.Inventory.ConsumablesBonus [1]--;					
			
			UpdateClean (-20);
			UpdateFood (15); 
			UpdateHappiness (30);
		}
		else
			GameManager.Instance.CurrentPlayer.MusicManager.play2DimensionsSound((int)Music.FxSoundTwoDimensions.WrongFood);
	}
}
