/*
 * Drives the farm economy through the game's own screen. Each test starts a fresh farm with Farm()
 * and sets fields of GameRun.Player, its Inventory or AnimalManager.Instance directly to stage a
 * case. It then feeds GameRun.Do scripted input ("click x y", "click name", "type", "key", "wait
 * seconds"). It reads the outcome both from GameRun.Screen, a text listing of what was drawn
 * (kind, x, y, width, height, style, quoted text, [texture]), and from the game objects. The click
 * coordinates are centres of drawn controls, so a layout change breaks the click strings and the
 * expected labels together. The waits give the game frames to redraw, count the money up and
 * finish animations before the next assertion.
 */
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>
/// The farm economy from the bottom bar: the fair (animals bought and sold), the shop (food,
/// medicine, bonus items and buildings bought, stock and buildings sold) and the stock.
/// </summary>
public class EconomyTests
{
	// The bottom bar's icons; the Sell tab and the right arrow of the fair and the shop; the shop's
	// two entries' buttons ("1", then "10" or "Sell all").
	const string Fair = "click FairTexture", Shop = "click ShopTexture", Stock = "click StockTexture";
	const string SellTab = "click 843 242", NextCard = "click 965 424";
	const string LeftOne = "click 433 574", LeftTenOrAll = "click 543 574", RightOne = "click 744 574";

	/// <summary>A new farm with the intro tutorial skipped: 500 money, one Compso (Rocky), no building.</summary>
	private static Player Farm()
	{
		// Every test relies on this reset: the fair and shop sums below (400, 390, 550, 700 and
		// the rest) all start from 500 money and one Compso.
		GameRun.NewFarm();
		return GameRun.Player;
	}

	[Fact]
	public void BuyingAnAnimalTakesItsPriceAndPutsItOnTheFarmSelected()
	{
		Player player = Farm();
		GameRun.Do(Fair, "wait 1");
		// The first fair card is the Compso, priced 100.
		Assert.Contains("Label 381 525 160 47 style=DescriptionLabel \": 100\"", GameRun.Screen);

		// 441 574 is the centre of the first card's Buy button: 371 + 140 / 2 and 550 + 48 / 2,
		// the rectangle the next test lists.
		GameRun.Do("click 441 574", "wait 1");
		string page = GameRun.Screen;
		Assert.Contains("style=label \"Size\"", page);
		Assert.Contains("style=label \"Colour\"", page);
		// Ten Backspaces clear the suggested name, so they only suffice for a name of ten letters
		// or fewer.
		for (int i = 0; i < 10; i++)
			GameRun.Do("key Backspace");
		// 883 418 raises the size to 2 and 883 511 steps the colour swatch; the swatch shown is
		// read before OK so the stored colour can be checked against it.
		GameRun.Do("type Rex", "click 883 418", "click 883 511");
		page = GameRun.Screen;
		Assert.Contains("TextField 682 303 216 47 style=textfield \"Rex\"", page);
		Assert.Contains("Label 744 396 93 53 style=label \"2\"", page);
		int colour = ColourShown(page);

		// The price comes off once: 500 - 100 = 400, both in the top bar after its count-up and in
		// currentMoney.
		GameRun.Do("click OK", "wait 4");
		Assert.Contains("style=label \"400\"", GameRun.Screen);
		Assert.Equal(400, player.currentMoney);
		// The new animal is appended after Rocky, at index 1, and the switcher moves onto it.
		Animal rex = AnimalManager.Instance.animals[1];
		Assert.Equal("Rex", rex.name);
		Assert.Equal(Animal.Type.Compso, rex.type);
		Assert.Equal(2, rex.UpgradeLevel);
		Assert.Equal(colour, rex.Color);
		Assert.Equal(1, player.AnimalSwitcher._navigationIndex);
		// No [IngameMenuBack0] texture is left drawn after the buy.
		Assert.DoesNotContain("[IngameMenuBack0]", GameRun.Screen);
	}

	[Fact]
	public void TheFairRefusesABuyTheMoneyOrTheFarmCannotTake()
	{
		Player player = Farm();
		const string compsoBuy = "Button 371 550 140 48 style=HayLongButtonDry \"Buy\"";
		const string compsoBuyInactive = "Label 371 550 140 48 style=HayLongButtonInactiveDry \"Buy\"";

		// 99 is one short of the Compso's 100, so Buy becomes an inactive Label and clicking it
		// opens no customisation page.
		player.currentMoney = 99;
		GameRun.Do(Fair, "wait 1", "click 441 574", "wait 1");
		Assert.Contains(compsoBuyInactive, GameRun.Screen);
		Assert.DoesNotContain("\"Colour\"", GameRun.Screen);
		player.currentMoney = 500;
		// Restoring the money is enough: the next frame draws Buy as a Button again without
		// reopening the fair.
		GameRun.Do("wait 1");
		Assert.Contains(compsoBuy, GameRun.Screen);

		// Rocky alone fills a one-animal limit, so the buy is refused before any page opens; the
		// limit is raised back to 40 so the next case meets the building limit instead.
		AnimalManager.Instance.maxAnimals = 1;
		GameRun.Do("wait 1", "click 441 574", "wait 3");
		Assert.Contains("\"Your farm is full! It can't hold any more animals.\"", GameRun.Screen);
		Assert.DoesNotContain("[IngameMenuBack0]", GameRun.Screen);
		AnimalManager.Instance.maxAnimals = 40;

		// With Rocky and fourteen more, fifteen Compsos, a Trough and a Stable still leave no
		// room, so the buy is refused with the stable message and the count and money stay at 15
		// and 500.
		player.Inventory.AddBuilding((int)Datas.Buildings.Trough, false);
		player.Inventory.AddBuilding((int)Datas.Buildings.Stable, false);
		for (int i = 0; i < 14; i++)
			AnimalManager.Instance.addAnimal(Animal.Type.Compso, "C" + i, 1, 0);
		// 640 400, the screen centre, closes the farm-full message before the fair is opened
		// again.
		GameRun.Do("click 640 400", "wait 1", Fair, "wait 1", "click 441 574", "wait 3");
		Assert.Contains("\"No more room for Compsos! Build a stable in the shop.\"", GameRun.Screen);
		Assert.DoesNotContain("[IngameMenuBack0]", GameRun.Screen);
		Assert.Equal(15, AnimalManager.Instance.animals.Count);
		Assert.Equal(500, player.currentMoney);
	}

	[Fact]
	public void ExpandFarmOpensTheShopOnTheBuildingTheTypeNeeds()
	{
		Farm();
		// Rocky, A and B make three Compsos, which leave no room for another without a stable.
		AnimalManager.Instance.addAnimal(Animal.Type.Compso, "A", 1, 0);
		AnimalManager.Instance.addAnimal(Animal.Type.Compso, "B", 1, 0);
		GameRun.Do(Fair, "wait 1", "click Expand the farm", "wait 3");
		Assert.Contains("\"No more room for Compsos! Build a stable in the shop.\"", GameRun.Screen);

		// Closing the message leaves the shop open on the Stable card.
		GameRun.Do("click 640 400", "wait 1");
		string shop = GameRun.Screen;
		Assert.Contains("[ShopTexture]", shop);
		Assert.Contains("Label 350 269 276 63 style=Titles \"Stable\"", shop);
	}

	[Fact]
	public void SellingAnAnimalAfterItsConfirmationPaysItsPriceAndCountsTheSale()
	{
		Player player = Farm();
		AnimalManager manager = AnimalManager.Instance;
		Animal rocky = manager.animals[0];
		Animal dog = manager.addAnimal(Animal.Type.Dog, "Rex", 1, 0);
		Animal zed = manager.addAnimal(Animal.Type.Compso, "Zed", 1, 0);
		// A sick Rocky keeps his card, but his Sell is drawn as an inactive Label.
		rocky.sickness = Animal.Sickness.Sick;
		GameRun.Do("wait 1", Fair, "wait 1", SellTab, "wait 1");
		string sell = GameRun.Screen;
		Assert.Contains("Label 341 269 200 50 style=Titles \"Rocky\"", sell);
		Assert.Contains("Label 371 550 140 48 style=HayLongButtonInactiveDry \"Sell\"", sell);
		// The dog (a special animal) is not for sale: the second card is the last normal animal.
		Assert.Contains("Label 541 269 201 50 style=Titles \"Zed\"", sell);
		Assert.DoesNotContain("\"Rex\"", sell);
		// Zed sells for 50, half the Compso's fair price of 100.
		Assert.Contains("Label 581 525 161 47 style=DescriptionLabel \": 50\"", sell);

		// The second card sits 200 px right of the first (titles at 341 and 541), so its Sell
		// centre is 441 + 200 = 641.
		GameRun.Do("click 641 574", "wait 1");
		Assert.Contains("\"Are you sure you want to sell it?\"", GameRun.Screen);
		// 500 + 50 = 550; Zed leaves the list, which keeps Rocky and the dog in their order, and
		// the Compso sale count goes to 1.
		GameRun.Do("click OK", "wait 4");
		Assert.Contains("style=label \"550\"", GameRun.Screen);
		Assert.Equal(550, player.currentMoney);
		Assert.Equal(new[] { rocky, dog }, manager.animals);
		Assert.Equal(1, manager.animalsSold[(int)Animal.Type.Compso]);
		// The sold animal is destroyed: it compares equal to null while the variable still holds
		// it.
		Assert.True(zed == null);
		// 428 62 opens the page of StatisticLabel lines, where the sale is counted.
		GameRun.Do("click 428 62", "wait 1");
		Assert.Contains("style=StatisticLabel \"Animals sold: 1\"", GameRun.Screen);
	}

	[Fact]
	public void TheFairsRightArrowGoesRoundTheTenTypesInTenClicks()
	{
		Farm();
		GameRun.Do(Fair, "wait 1");
		// From card 0, nine clicks land on card 9, the tenth type; the tenth click wraps to 10 mod
		// 10 = 0, the Compso, and the next goes on to card 1.
		for (int i = 0; i < 9; i++)
			GameRun.Do(NextCard);
		Assert.Contains("Label 341 269 200 50 style=Titles \"T-rex\"", GameRun.Screen);
		GameRun.Do(NextCard);
		Assert.Contains("Label 341 269 200 50 style=Titles \"Compso\"", GameRun.Screen);
		GameRun.Do(NextCard);
		Assert.Contains("Label 341 269 200 50 style=Titles \"Pterano\"", GameRun.Screen);
	}

	[Fact]
	public void GoalThirtyFivesColourBonusOffersTheFifthColour()
	{
		Farm();
		// The colour bonus adds a fifth swatch, index 4.
		AnimalManager.Instance.colorBonus = true;
		GameRun.Do(Fair, "wait 1", "click 441 574", "wait 1");
		bool[] seen = new bool[5];
		// Five clicks must show five different swatches, so the cycle holds exactly five colours;
		// a frame with no swatch gives -1, and that index fails the test.
		for (int i = 0; i < 5; i++)
		{
			GameRun.Do("click 883 511");
			seen[ColourShown(GameRun.Screen)] = true;
		}
		Assert.All(seen, Assert.True);
		// Steps on to swatch 4 and checks that the bought animal keeps it.
		while (ColourShown(GameRun.Screen) != 4)
			GameRun.Do("click 883 511");
		GameRun.Do("click OK", "wait 1");
		Assert.Equal(4, AnimalManager.Instance.animals[1].Color);
	}

	[Fact]
	public async Task TheSuggestedNameIsNeverAnOwnedAnimalsAndIsLeftEmptyWhenNoneIsFree()
	{
		Player player = Farm();
		player.Inventory.AddBuilding((int)Datas.Buildings.Trough, false);
		// Rocky holds the first default name; the farm takes ten of the others, leaving the last.
		for (int i = 1; i < 11; i++)
			AnimalManager.Instance.addAnimal(Animal.Type.Velo, LocalizationManager.Instance.GetString(Datas.AnimalDefaultNames[i]), 1, 0);
		const string cancel = "click 447 596";
		// With names 0 to 10 taken only Toffee is free, and every opening suggests it, never a
		// taken name.
		for (int i = 0; i < 8; i++)
		{
			GameRun.Do(Fair, "wait 1", "click 641 574", "wait 1");
			Assert.Contains("style=textfield \"Toffee\"", GameRun.Screen);
			GameRun.Do(cancel, "wait 1");
		}

		AnimalManager.Instance.addAnimal(Animal.Type.Velo, "Toffee", 1, 0);
		// Every default name taken: the page must open (no endless redraw) with an empty name.
		Task open = Task.Run(() => GameRun.Do(Fair, "wait 1", "click 641 574", "wait 1"));
		// If the page kept redrawing, Do would not return within ten seconds and WhenAny would
		// yield the delay instead of open.
		Assert.Same(open, await Task.WhenAny(open, Task.Delay(10000)));
		// The name field is drawn but holds no quoted text, so the name is left empty.
		Assert.Contains("TextField 682 303 216 47 style=textfield", GameRun.Screen);
		Assert.DoesNotContain("style=textfield \"", GameRun.Screen);
	}

	[Fact]
	public void TheShopSellsFoodOneOrTenAtATimeWithinTheStockCapThatTheHangarDoubles()
	{
		Player player = Farm();
		Inventory inventory = player.Inventory;
		// One meat, then ten, at 10 each: 500 - 110 = 390, and the 10 meat in stock become 21.
		GameRun.Do(Shop, "wait 1", LeftOne, LeftTenOrAll, "wait 4");
		Assert.Contains("style=label \"390\"", GameRun.Screen);
		Assert.Equal(21, inventory.Consumables[0]);

		// With no eggs before, this brings the stock to exactly the 100-item cap, so even one more
		// item is refused.
		inventory.Production[0] = 100 - inventory.TotalIntemNumber();
		GameRun.Do(LeftOne, "wait 1");
		Assert.Contains("\"Your stock is full: 100 items at most. Sell some, or build the hangar to double it.\"", GameRun.Screen);
		GameRun.Do("click OK", "wait 1");

		// The hangar cuts food prices to 70 per cent, so meat shows 7 instead of 10: ten cost 70,
		// 390 - 70 = 320, and the meat goes up to 31.
		inventory.AddBuilding((int)Datas.Buildings.Hangar, false);
		GameRun.Do(Shop, "wait 1");
		Assert.Contains("Label 483 363 110 47 style=label \"7\"", GameRun.Screen);
		GameRun.Do(LeftTenOrAll, "wait 1");
		Assert.Equal(31, inventory.Consumables[0]);
		Assert.Equal(320, player.currentMoney);
		// The total becomes 195 under the doubled cap of 200; ten more would make 205, so the
		// whole buy is refused although five would fit, and neither meat nor money changes.
		inventory.Production[0] += 195 - inventory.TotalIntemNumber();
		GameRun.Do(LeftTenOrAll, "wait 1");
		Assert.Contains("\"Your stock is full: 200 items at most. Sell some, or build the hangar to double it.\"", GameRun.Screen);
		Assert.Equal(31, inventory.Consumables[0]);
		Assert.Equal(320, player.currentMoney);
	}

	[Fact]
	public void AnUnlockedBonusItemIsSoldAtItsOwnSlotsPrice()
	{
		Player player = Farm();
		player.Inventory.BonusActive[3] = true;  // goal 14's bone comes before the other food bonuses
		// Two clicks bring the bone onto the right card, where it shows its own price of 80.
		GameRun.Do(Shop, "wait 1", NextCard, NextCard);
		string shop = GameRun.Screen;
		Assert.Contains("Label 662 269 276 63 style=Titles \"Bone\"", shop);
		Assert.Contains("Label 795 363 110 47 style=label \"80\"", shop);
		// 500 - 80 = 420, and the bone goes into bonus slot 3.
		GameRun.Do(RightOne, "wait 1");
		Assert.Equal(1, player.Inventory.ConsumablesBonus[3]);
		Assert.Equal(420, player.currentMoney);
	}

	[Fact]
	public void BuyingABuildingDropsItInWhereItsClusterShrinksAwayAndTheCameraShowsIt()
	{
		Player player = Farm();
		Vector3 spot = player.Inventory.BuildingsPosition[(int)Datas.Buildings.Hangar];
		// The hangar's spot starts more than 50 px off the screen's centre line, so the later
		// centring proves the camera moved.
		Assert.True(Mathf.Abs(Camera.main.WorldToScreenPoint(spot).x - 640) > 50);
		GameRun.Do(Shop, "wait 1");
		for (int i = 0; i < 7; i++)
			GameRun.Do(NextCard);
		Assert.Contains("Label 662 269 276 63 style=Titles \"Hangar\"", GameRun.Screen);
		Assert.Contains("Label 795 363 110 47 style=label \"500\"", GameRun.Screen);

		// Right after the buy, the hangar hangs above y 10 while its cluster carries a
		// Disparition; the whole 500 is spent, 25 XP are given and food prices drop to 70.
		GameRun.Do("click 800 574");
		GameObject hangar = player.Inventory.Buildings[(int)Datas.Buildings.Hangar];
		Assert.True(hangar.transform.position.y > 10);
		Assert.NotNull(GameObject.Find("Cluster_Hangar").GetComponent<Disparition>());
		Assert.Equal(0, player.currentMoney);
		Assert.Equal(25, player.XP);
		Assert.Equal(70, player.ItemPricesFactors[0]);

		// Four seconds later the hangar has landed at y 0, the cluster is gone and the camera has
		// come onto the spot.
		GameRun.Do("wait 4");
		Assert.Equal(0f, hangar.transform.position.y);
		Assert.Null(GameObject.Find("Cluster_Hangar"));
		// In the middle of the screen, close up.
		Vector3 shown = Camera.main.WorldToScreenPoint(spot);
		// The spot must be within a pixel of x 640, within 50 px of y 400, and less than 5 units
		// deep.
		Assert.True(Mathf.Abs(shown.x - 640) < 1 && Mathf.Abs(shown.y - 400) < 50 && shown.z < 5);
		string farm = GameRun.Screen;
		Assert.Contains("style=label \"25 / 100\"", farm);
		Assert.Contains("Your new building is up!", farm);
	}

	[Fact]
	public void SellingProductionAndStockInTheShopGoesOneOrAll()
	{
		Player player = Farm();
		Inventory inventory = player.Inventory;
		// Five eggs in production put an Eggs entry ahead of the meat in the sell list.
		inventory.Production[0] = 5;
		GameRun.Do(Shop, "wait 1", SellTab, "wait 1");
		string sell = GameRun.Screen;
		Assert.Contains("Label 350 269 276 63 style=Titles \"Eggs\"", sell);
		Assert.Contains("Label 488 363 111 47 style=label \"15\"", sell);
		Assert.Contains("Label 378 509 221 63 style=label \"x5\"", sell);
		Assert.Contains("Label 800 363 110 47 style=label \"5\"", sell);  // meat at half its price

		// One egg at 15: 500 + 15 = 515.
		GameRun.Do(LeftOne, "wait 4");
		Assert.Equal(4, inventory.Production[0]);
		Assert.Contains("style=label \"515\"", GameRun.Screen);
		// The first sale's tutorial message closes the shop.
		GameRun.Do("wait 5", "click 640 400", "wait 1", Shop, "wait 1", SellTab, "wait 1", LeftTenOrAll, "wait 1");
		// Sell all takes the 4 eggs left: 4 × 15 = 60, so 515 + 60 = 575; the Eggs entry then
		// goes, putting Meat first.
		Assert.Equal(0, inventory.Production[0]);
		Assert.Equal(575, player.currentMoney);
		Assert.Contains("Label 350 269 276 63 style=Titles \"Meat\"", GameRun.Screen);
		// All ten meat at 5: 575 + 50 = 625.
		GameRun.Do(LeftTenOrAll, "wait 4");
		Assert.Equal(0, inventory.Consumables[0]);
		Assert.Contains("style=label \"625\"", GameRun.Screen);

		// The last entry sold out, the view steps back onto the shorter list.
		for (int i = 0; i < 4; i++)
			GameRun.Do(NextCard);
		Assert.Contains("Label 350 269 276 63 style=Titles \"Fish eater remedy\"", GameRun.Screen);
		// Selling all of the last entry empties it; the view moves back one card, onto the plant
		// eater remedy.
		GameRun.Do(LeftTenOrAll, "wait 1");
		Assert.Contains("Label 350 269 276 63 style=Titles \"Plant eater remedy\"", GameRun.Screen);
	}

	[Fact]
	public void SellingABuildingIsConfirmedWarnsOfItsAnimalsAndKeepsTheHangarWhileTheStockNeedsIt()
	{
		Player player = Farm();
		Inventory inventory = player.Inventory;
		// Four Compsos in all, so selling the stable warns that some animals need it.
		inventory.AddBuilding((int)Datas.Buildings.Stable, false);
		for (int i = 0; i < 3; i++)
			AnimalManager.Instance.addAnimal(Animal.Type.Compso, "C" + i, 1, 0);
		GameRun.Do(Shop, "wait 1", SellTab, "wait 1");
		for (int i = 0; i < 6; i++)
			GameRun.Do(NextCard);
		Assert.Contains("Label 350 269 276 63 style=Titles \"Stable\"", GameRun.Screen);
		// The stable sells for 200: 500 + 200 = 700 once the warning is accepted.
		Assert.Contains("Label 488 363 111 47 style=label \"200\"", GameRun.Screen);
		GameRun.Do("click 488 574", "wait 1");
		Assert.Contains("\"Some of your animals need this building. Sell it anyway?\"", GameRun.Screen);
		GameRun.Do("click OK", "wait 1");
		Assert.Null(inventory.Buildings[(int)Datas.Buildings.Stable]);
		Assert.Equal(700, player.currentMoney);

		inventory.AddBuilding((int)Datas.Buildings.Hangar, false);
		// The total becomes 101, one over the cap without a hangar, so the hangar's sale is
		// refused after its confirmation and the money stays 700.
		inventory.Production[0] = 101 - inventory.TotalIntemNumber();
		GameRun.Do("click 640 618", "wait 1", Shop, "wait 1", SellTab, "wait 1");
		// Eggs now head the sell list, so the hangar is seven clicks away; with the eggs gone it
		// is six.
		for (int i = 0; i < 7; i++)
			GameRun.Do(NextCard);
		Assert.Contains("Label 350 269 276 63 style=Titles \"Hangar\"", GameRun.Screen);
		GameRun.Do("click 488 574", "wait 1");
		Assert.Contains("\"Are you sure you want to sell it?\"", GameRun.Screen);
		GameRun.Do("click OK", "wait 4");
		Assert.Contains("\"You can't sell the hangar: your stock holds more than fits without it.\"", GameRun.Screen);
		Assert.NotNull(inventory.Buildings[(int)Datas.Buildings.Hangar]);
		Assert.Equal(700, player.currentMoney);

		// Once sold, the hangar gives the food prices back what it took off them.
		inventory.Production[0] = 0;
		GameRun.Do("click 640 400", "wait 1", Shop, "wait 1", SellTab, "wait 1");
		for (int i = 0; i < 6; i++)
			GameRun.Do(NextCard);
		Assert.Contains("Label 350 269 276 63 style=Titles \"Hangar\"", GameRun.Screen);
		GameRun.Do("click 488 574", "wait 1", "click OK", "wait 4");
		Assert.Null(inventory.Buildings[(int)Datas.Buildings.Hangar]);
		// The food price factor goes from 70 back to 100.
		Assert.Equal(100, player.ItemPricesFactors[0]);
	}

	[Fact]
	public void TheStockShowsItsThreeTabsAndBuyOnAnEmptyItemOpensTheShopOnIt()
	{
		Player player = Farm();
		// An empty plant eater remedy, Consumables[4], is what gets a Buy button on the medicine
		// tab.
		player.Inventory.Consumables[4] = 0;
		player.Inventory.Production[0] = 3;
		GameRun.Do(Stock, "wait 6", "click 640 400", "wait 1");
		string food = GameRun.Screen;
		Assert.Contains("[StockTexture]", food);
		Assert.Contains("Label 341 281 200 106 style=Titles \"Meat\"", food);
		Assert.Contains("Label 455 398 80 52 style=Titles \"X10\"", food);

		// 842 250 is the production tab: the eggs show their count, X3, and production offers no
		// Buy.
		GameRun.Do("click 842 250", "wait 1");
		Assert.Contains("Label 341 281 200 106 style=Titles \"Eggs\"", GameRun.Screen);
		Assert.Contains("Label 455 398 80 52 style=Titles \"X3\"", GameRun.Screen);
		Assert.DoesNotContain("\"Buy\"", GameRun.Screen);

		// 641 250 is the medicine tab.
		GameRun.Do("click 641 250", "wait 1");
		string medicine = GameRun.Screen;
		Assert.Contains("Label 541 281 201 106 style=Titles \"Plant eater remedy\"", medicine);
		Assert.Contains("Button 659 345 80 53 style=HayLongButtonDry \"Buy\"", medicine);
		// Buy opens the shop on that item's card, where LeftOne buys one.
		GameRun.Do("click Buy", "wait 1");
		Assert.Contains("[ShopTexture]", GameRun.Screen);
		Assert.Contains("Label 350 269 276 63 style=Titles \"Plant eater remedy\"", GameRun.Screen);
		GameRun.Do(LeftOne, "wait 1");
		Assert.Equal(1, player.Inventory.Consumables[4]);
	}

	/// <summary>The Compso colour swatch on the fair's customisation page (type 0: swatch = colour).</summary>
	private static int ColourShown(string screen)
	{
		// Returns the lowest swatch index from 0 to 4 drawn on the screen, or -1 when none is.
		for (int c = 0; c < 5; c++)
			if (screen.Contains("[AnimalColorsTextures" + c + "]"))
				return c;
		return -1;
	}
}
