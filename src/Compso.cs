/*
 * Sets Compso feeding rules. A foodToGive below Datas.numberFoods is a normal consumable and feeds
 * only if it matches foodType. Higher values index ConsumablesBonus by foodToGive - numberFoods:
 * item 0 feeds and sets BonusActivate, and item 3 gives a full boost only when foodType is 0. Any
 * other value plays the wrong-food sound. Intro-tutorial and help-message checks run after every
 * call, successful or not.
 */
using UnityEngine;
using Myfarm2013;

public class Compso : Animal
{
	public Compso ()
	{
	}
	
	// -----------------------------
	public override void Feed (int foodToGive)
	{
		if (foodToGive < Datas.numberFoods) 
		{
			if ((int)foodType == foodToGive) 
			{
				// Eating ordinary food turns the bonus state off; bonus item 0 turns it back on.
				if(BonusActivate)
					BonusActivate =false;
					
				PlayAnim (Animal.Animation.Eat, true);
				GameManager.Instance.CurrentPlayer.Inventory.Consumables [foodToGive]--;
				
				// Each successful feed also costs 20 cleanliness.
				UpdateClean (-20);
				UpdateFood (15); 
				UpdateHappiness (30);
			} 
			else
				GameManager.Instance.CurrentPlayer.MusicManager.play2DimensionsSound((int)Music.FxSoundTwoDimensions.WrongFood);
				
				
		} 
		else if (foodToGive - Datas.numberFoods == 0) 
		{
			PlayAnim (Animal.Animation.Eat, true);
			if(!BonusActivate)
				BonusActivate =true;
				
			GameManager.Instance.CurrentPlayer.Inventory.ConsumablesBonus [0]--;					
			
			UpdateClean (-20);
			UpdateFood (15); 
			UpdateHappiness (30);
		}
		else if (foodToGive - Datas.numberFoods == 3 && (int)foodType == 0) 
		{
			PlayAnim (Animal.Animation.Eat, true);
			GameManager.Instance.CurrentPlayer.Inventory.ConsumablesBonus [foodToGive - Datas.numberFoods]--;									
			
			UpdateClean (-20);
			UpdateFood (100); 
			UpdateHappiness (100);
		}
		else
			GameManager.Instance.CurrentPlayer.MusicManager.play2DimensionsSound((int)Music.FxSoundTwoDimensions.WrongFood);
	
		// Advances intro tutorial step 5 once food is above 99, closing the open bottom-bar menu.
		if (food > 99 && MenuManager.Instance.IsplayingIntroTuto && MenuManager.Instance.CurrentTuto != null && MenuManager.Instance.CurrentTuto.textNumber == 5) 
		{
			GameManager.Instance.CurrentPlayer.BottomBar.CloseCurrentMenu();
			MenuManager.Instance.CurrentTuto.firstTutoActionWaiting = false;
	    }
		
		// Shows help message 10 when normal food slot 0 runs out, at most
		// DidacticielMessagesMaxDisplay[10] times and only when no other message is up.
		if (GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed [10] < GameManager.Instance.CurrentPlayer.DidacticielMessagesMaxDisplay [10] && GameManager.Instance.CurrentPlayer.Inventory.Consumables [0] == 0 && !MenuManager.Instance.MessageDisplayed) {
			GameManager.Instance.CurrentPlayer.DidacticielMessagesDisplayed [10]++;
			MenuManager.Instance.OpenTutorialWindow (LocalizationManager.Instance.GetString (Datas.DidacticielMessage [10]),0,false,2,false,true,true);
		}
		
		// Step 4 is cleared by any feed attempt, even a wrong one.
		if (MenuManager.Instance.IsplayingIntroTuto && MenuManager.Instance.CurrentTuto != null && MenuManager.Instance.CurrentTuto.textNumber == 4) 
		{
			MenuManager.Instance.CurrentTuto.firstTutoActionWaiting = false;
	    }
	}
}
