/*
 * Drives the game through Session commands to check the merchant, the item inventory and the
 * minion item slots. It reads labels with Text and dumps with Show, and counts items straight from
 * ItemInventory. Each test starts its own Session on a fresh save folder, so purchases never carry
 * from one test to another. The first entry of ItemProvider's list is the one MerchantItemBuy#1
 * buys, and the inventory shows it as Ring.
 */
using Xunit;

/// <summary>
/// The merchant, the item inventory and the item slots.
/// </summary>
public class ItemTests
{
	[Fact]
	public void MerchantSellsItemsAtRisingPrices()
	{
		using Session session = new Session();
		session.Do("tap MerchantButton");
		// Prices differ by row: the first item starts at 100 and the fourth at 300.
		Assert.Equal("100", session.Text("MerchantItemPriceLabel#1"));
		Assert.Equal("300", session.Text("MerchantItemPriceLabel#4"));
		Assert.DoesNotContain("Skull", session.Show("MerchantPopup"));

		// Buying the first item takes its 100 price from influence, so a new game's 1000 drops to
		// 900, and that item's next price rises to 150.
		session.Do("tap MerchantItemBuy#1");
		Assert.Equal(900, Session.Inventory.Influence.Amount);
		Assert.Equal("150", session.Text("MerchantItemPriceLabel#1"));
		Assert.Contains("MerchantItemOwned \"1\"", session.Show("MerchantItem(Clone)#1"));
		Assert.Equal(1, ItemInventory.Instance.GetNumberOfItems(Session.Find<ItemProvider>().GetAllItems()[0]));
	}

	[Fact]
	public void InventoryListsOwnedItemsWithDetailsOrPromptsTheMerchant()
	{
		using Session session = new Session();
		session.Do("tap InventoryButton");
		Assert.Contains("\"Visit the merchant to buy items!\"", session.Show("InventoryMerchantPrompt"));

		// The ring is bought twice and CompactEquip is tapped, but no item is picked before
		// closing, so both rings stay in the inventory and it shows x2.
		session.Do("tap InventoryClose", "tap MerchantButton", "tap MerchantItemBuy#1", "tap MerchantItemBuy#1", "tap MerchantClose",
			"tap MinionItem1", "tap CompactEquip", "tap InventoryClose", "tap InventoryButton");
		Assert.DoesNotContain("Visit", session.Show("InventoryMerchantPrompt"));
		Assert.Equal("x2", session.Text("InventoryItemCount"));
		session.Do("tap InventoryItemButton");
		Assert.Equal("Ring", session.Text("DetailBubbleTitle"));
		// Each multiplier is followed by a <br>, including the last one.
		Assert.Equal("Production x 2<br>Speed x 1<br>", session.Text("DetailBubbleProperties"));
	}

	[Fact]
	public void EquippedItemsChangeProductionAndSpeedAndUnlockSlots()
	{
		using Session session = new Session();
		// One minion and items 1, 3 and 4 are bought up front, for the equip steps and the later
		// slot-2 checks.
		session.Do("tap MinionBuy", "tap MerchantButton", "tap MerchantItemBuy#1", "tap MerchantItemBuy#3", "tap MerchantItemBuy#4", "tap MerchantClose");
		Assert.Contains("MinionItem2 sprite=ItemSlotLocked", session.Show("MinionItem2"));
		// A locked slot opens no compact bubble when tapped.
		session.Do("tap MinionItem2");
		Assert.False(session.Visible("CompactBubble(Clone)"));

		// Equipping the ring takes it out of the inventory (count 0) and raises the minion's
		// production from 1 to 2 Blood.
		session.Do("tap MinionItem1", "tap CompactEquip", "tap InventoryItemButton#1");
		Assert.Contains("MinionItem1Icon sprite=RingSmall", session.Show("MinionItem1Icon"));
		Assert.Equal("2 Blood", session.Text("MinionProduction"));
		Assert.Equal(0, ItemInventory.Instance.GetNumberOfItems(Session.Find<ItemProvider>().GetAllItems()[0]));

		// Tapping Equip on a filled slot unequips it: production falls back to 1 Blood and the
		// icon line has no sprite.
		session.Do("tap MinionItem1", "tap CompactEquip");
		Assert.Equal("1 Blood", session.Text("MinionProduction"));
		Assert.Contains("MinionItem1Icon\n", session.Show("MinionItem1Icon"));

		// After the second inventory entry is equipped, slot 2's sprite changes from
		// ItemSlotLocked to ItemSlot.
		session.Do("tap MinionItem1", "tap CompactEquip", "tap InventoryItemButton#2");
		Assert.Contains("MinionItem2 sprite=ItemSlot\n", session.Show("MinionItem2"));
		// With an item placed in slot 2 through the sheet, the stats show production at 200.0% and
		// a 0.25-second cycle in green. The timer's CycleLength matches that to five decimal
		// places.
		session.Do("tap MinionSheet", "tap SheetItem2", "tap LargeBubbleGrid/InventoryItemButton#2");
		Assert.Equal(0.25, Session.Generator("Minion").productionTimer.CycleLength, 5);
		Assert.Equal("1<br>1<br>1<color=#00FF00FF><br>200.0%</color><color=#00FF00FF><br>0.25 Sec</color>", session.Text("SheetStatsRight"));
		Assert.Contains("LargeEquip sprite=Button", session.Show("LargeEquip"));
	}
}
