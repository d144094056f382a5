/*
 * Changes feeding once Buildings[11] exists. Then only food matching foodType is accepted, costing
 * 20 cleanliness and adding 22 food and 30 happiness, and any other value plays the wrong-food
 * sound. Without that building, Animal's Feed handles the call.
 */
using UnityEngine;

public class Triceratops : Animal
{
	public Triceratops ()
	{
	}
	

	// -------------------------
	public override void Feed (int foodToGive)
	{
		if (GameManager.Instance.CurrentPlayer.Inventory.Buildings [11] != null) 
		{
			if ((int)foodType == foodToGive) 
			{
				PlayAnim (Animal.Animation.Eat, true);
				GameManager.Instance.CurrentPlayer.Inventory.Consumables [foodToGive]--;
				
				UpdateClean (-20);
				UpdateFood (22); 
				UpdateHappiness (30);
			} 
			else
				GameManager.Instance.CurrentPlayer.MusicManager.play2DimensionsSound((int)Music.FxSoundTwoDimensions.WrongFood);
		}
		else
			base.Feed (foodToGive);
	}
}
