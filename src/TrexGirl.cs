/*
 * Replaces the hourly check for this animal. Food drops 5 per elapsed _hoursToLoseFood period. A
 * well-fed animal adds a new Trex each upgrade period while the farm has room. Hunger, dirt and an
 * excess of animals lower happiness.
 */
using System;
using UnityEngine;
using Myfarm2013;

public class TrexGirl : Animal
{
	public TrexGirl ()
		: base ()
	{
	}

	public override void DoHourlyCheck (int numberOfHours)
	{
		HoursBeforeLosingFood += numberOfHours;
		HoursBeforeUpgrade += numberOfHours;

		if (HoursBeforeLosingFood >= _hoursToLoseFood) {
			// With _hoursToLoseFood 3 and 7 hours counted, nb is 2 and food drops by 10; the
			// counter resets to 0, dropping the leftover hour.
			int nb = HoursBeforeLosingFood / _hoursToLoseFood;
			HoursBeforeLosingFood = 0;
			UpdateFood (-5 * nb);			
		}

		// Integer math: a season period of 48 with factor 50 gives 24 hours.
		int periode = UpgradePeriod [(int)GameManager.Instance.CurrentPlayer.CurrentSeason] * GameManager.Instance.CurrentPlayer.AnimalFactorProduction [10] / 100;
		
		if (HoursBeforeUpgrade >= periode && food > UpgradeFoodCondition) {
			// Reset even when the farm is full, so a birth then waits a whole new period.
			HoursBeforeUpgrade = 0;
			
			if(AnimalManager.Instance.animals.Count < AnimalManager.Instance.maxAnimals)
			{
				AnimalManager.Instance.addAnimal(Animal.Type.Trex,string.Empty,1,1);
				
				MessageWindow msg = MenuManager.Instance.OpenDialog (LocalizationManager.Instance.GetString(LocalizationID.LANG_BONUS_BABY), false, false);
				msg.YesNoButtonClicked += GameManager.Instance.onConfirmation;
			}
		}
		
		if (food < 15) {
			UpdateHappiness (-5);
		}
		
		if (clean < 15) {
			UpdateHappiness (-1);		
		}
		
		if (AnimalManager.Instance.TestExcessAnimal (type, name))
			UpdateHappiness (-happiness * 10 / 100);
	}
}
