/*
 * Plays the Main scene through Session commands (tap, hold, wait and show) and checks generators
 * by their labels, sprites, inventory amounts and the live Generator objects. The amounts left
 * over show a start of 100 blood: the first minion costs 10, unlocking the Adept 50, a speed-up 50
 * and more house capacity 100.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Production, buying producers, unlocking, speeding up, the house and the character sheet.
/// </summary>
public class GeneratorTests
{
	[Fact]
	public void GeneratorsYieldTheirResourceOrProducersEachCycle()
	{
		using Session session = new Session();
		Session.Inventory.AddResources(new[] { new Resource(ResourceType.BLOOD, 1000), new Resource(ResourceType.INFLUENCE, 1000) });
		session.Do("tap MinionBuy", "tap DukeBuy", "tap DukeBuy", "tap PrinceBuy", "tap PrinceBuy");
		double blood = Session.Inventory.Blood.Amount;
		double influence = Session.Inventory.Influence.Amount;

		// A quarter second in, the Minion's half-second cycle is half done.
		Assert.Contains("MinionBar sprite=Bar size=55x10", session.Do("wait 0.25", "show MinionBar"));
		// After 5 s in all, influence is up by 5, matching the Duke's production label. The Minion
		// count grows to 1.1, so producers can come in fractions, and blood rises by at least the
		// 10 that one minion makes in ten half-second cycles.
		session.Do("wait 4.75");
		Assert.Equal(influence + 5, Session.Inventory.Influence.Amount);
		Assert.Equal(1.1, Session.Generator("Minion").totalProducers, 6);
		Assert.InRange(Session.Inventory.Blood.Amount, blood + 10, blood + 10.1);
		Assert.Equal("5 Influence", session.Text("DukeProduction"));
	}

	[Fact]
	public void BuyingProducersTakesTheRisingPriceUntilUnaffordable()
	{
		using Session session = new Session();
		session.Do("tap MinionBuy");
		Assert.Equal(90, Session.Inventory.Blood.Amount);
		Assert.Equal("1", session.Text("MinionCount"));
		Assert.Equal("12", session.Text("MinionBuyPrice"));

		// Holding for 3 s buys again and again at a price that climbs from 12, so the count ends
		// between 5 and 8 and blood is never overdrawn. After that the button shows Disabled and a
		// tap buys nothing.
		session.Do("hold MinionBuy 3");
		Assert.InRange(Session.Generator("Minion").totalProducers, 5, 8);
		Assert.True(Session.Inventory.Blood.Amount >= 0);
		Assert.Contains("MinionBuy sprite=Disabled", session.Show("MinionBuy"));
		double producers = Session.Generator("Minion").totalProducers;
		session.Do("tap MinionBuy");
		Assert.Equal(producers, Session.Generator("Minion").totalProducers);
	}

	[Fact]
	public void UnlockingAGeneratorRaisesTheBuildingLevel()
	{
		using Session session = new Session();
		Assert.Contains("Building sprite=Building1", session.Show("Building"));
		Assert.Equal("50", session.Text("AdeptBuyPrice"));
		Assert.Contains("AdeptBuy sprite=FrameInactive", session.Show("AdeptBuy"));

		// Unlocking the Adept for 50 raises the building from level 1 to 2 and spawns a hammer
		// clone. The next price of 100 exceeds the 50 left, so the button is Disabled until 50
		// blood are added.
		session.Do("tap AdeptBuy");
		Assert.False(Session.Generator("Adept").isLocked);
		Assert.Equal(50, Session.Inventory.Blood.Amount);
		Assert.Equal("100", session.Text("AdeptBuyPrice"));
		Assert.Contains("Building sprite=Building2", session.Show("Building"));
		Assert.Contains("BuildHammer(Clone)", session.Show("BuildingView"));
		Assert.Contains("AdeptBuy sprite=Disabled", session.Show("AdeptBuy"));
		Session.Inventory.AddResource(new Resource(ResourceType.BLOOD, 50));
		// The newline ends the sprite name in the shown text, so FrameInactive cannot match.
		Assert.Contains("AdeptBuy sprite=Frame\n", session.Show("AdeptBuy"));
	}

	[Fact]
	public void SpeedingUpRaisesTheLevelAndShortensTheCycle()
	{
		using Session session = new Session();
		// A speed-up costs 50, moves the Minion to level 1 and shortens its cycle from 0.5 s to
		// 0.4 s; the next one costs 100.
		session.Do("tap MinionSpeedUp");
		Generator minion = Session.Generator("Minion");
		Assert.Equal(1, minion.currentLevel);
		Assert.Equal(0.4, minion.productionTimer.CycleLength, 5);
		Assert.Equal(50, Session.Inventory.Blood.Amount);
		Assert.Equal("100", session.Text("MinionSpeedUpPrice"));
	}

	[Fact]
	public void TheHouseShowsItsCapacityForFiveSecondsAndSellsMore()
	{
		using Session session = new Session();
		// Tapping the building opens its capacity panel; buying doubles both the coffins and the
		// price and spends all 100 blood.
		session.Do("tap Building");
		Assert.Equal("Used Coffins: 0 / 10", session.Text("CapacityLabel"));
		Assert.Equal("100", session.Text("CapacityBuyPrice"));
		session.Do("tap CapacityBuy");
		Assert.Equal("Used Coffins: 0 / 20", session.Text("CapacityLabel"));
		Assert.Equal("200", session.Text("CapacityBuyPrice"));
		Assert.Equal(0, Session.Inventory.Blood.Amount);
		// The two waits straddle the 5 s mark: the panel is still shown at 4.9 s and gone by 5.1
		// s.
		session.Do("wait 4.9");
		Assert.True(session.Visible("CapacityPanel"));
		session.Do("wait 0.2");
		Assert.False(session.Visible("CapacityPanel"));
	}

	[Fact]
	public void CharacterSheetShowsTheGeneratorsStatsAndItemSlots()
	{
		using Session session = new Session();
		// The stats column holds one value per line, joined by <br>; slot 2 shows as locked, and
		// tapping the empty slot 1 opens a bubble saying nothing is equipped.
		session.Do("tap MinionBuy", "tap MinionSheet");
		Assert.Equal("Minion", session.Text("SheetTitle"));
		Assert.Equal("Produces Blood <sprite name=\"Blood\">", session.Text("SheetDescription"));
		Assert.Equal("1<br>1<br>1<br>100.0%<br>0.50 Sec", session.Text("SheetStatsRight"));
		Assert.Contains("SheetItem2 sprite=ItemSlotLocked", session.Show("SheetItems"));
		session.Do("tap SheetItem1");
		Assert.Equal("No Item equipped", session.Text("LargeBubbleTitle"));
	}
}
