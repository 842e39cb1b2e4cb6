using Xunit;

/// <summary>
/// Jobs 15 to 17: boosts, offline earnings and saving.
/// </summary>
public class ProgressTests
{
	[Fact]
	public void WatchingTheAdCreatesABoostThatMultipliesProductionUntilItRunsOut()
	{
		using Session session = new Session();
		session.Do("tap MinionBuy", "tap BoostButton", "tap WatchAd", "wait 1");
		Assert.Equal("00:04", session.Text("AdTimer"));
		Assert.Contains("BoostMultiplier\n", session.Show("BoostMultiplier"));
		session.Do("wait 4.05");
		Assert.False(session.Visible("AdPopup"));
		Assert.Equal("x2", session.Text("BoostMultiplier"));
		Assert.Equal("00:00:59", session.Text("BoostTime"));
		Assert.Equal("2 Blood", session.Text("MinionProduction"));

		session.Do("wait 2");
		session.Start();
		Assert.Equal("x2", session.Text("BoostMultiplier"));
		Assert.Equal("00:00:58", session.Text("BoostTime"));
		session.Do("wait 59");
		Assert.Equal(1, BoostManager.Instance.GetTotalGlobalBoostMultiplicator());
		Assert.Contains("BoostMultiplier\n", session.Show("BoostMultiplier"));
		Assert.Equal("1 Blood", session.Text("MinionProduction"));
	}

	[Fact]
	public void TimeAwayOffersAFortiethOfTheProductionOnceOrTwiceAfterTheAd()
	{
		using Session session = new Session();
		session.Do("tap MinionBuy", "pause 600", "wait 0.05");
		Assert.Equal("30", session.Text("OfflineBlood"));
		Assert.Equal("60", session.Text("OfflineBloodX2"));
		Assert.Equal("0", session.Text("OfflineInfluence"));
		double blood = Session.Inventory.Blood.Amount;
		session.Do("tap Collect");
		Assert.Equal(blood + 30, Session.Inventory.Blood.Amount);

		session.Do("pause 600", "wait 0.05");
		blood = Session.Inventory.Blood.Amount;
		session.Do("tap CollectX2", "wait 5.05");
		// Twice the earnings, and what the minion made while the ad played.
		Assert.InRange(Session.Inventory.Blood.Amount, blood + 60 + 9, blood + 60 + 11);
	}

	[Fact]
	public void EverySystemComesBackAsItWasOnTheNextStart()
	{
		using Session session = new Session();
		Session.Inventory.AddResource(new Resource(ResourceType.BLOOD, 200));
		session.Do("tap MinionBuy", "tap MinionSpeedUp", "tap AdeptBuy", "tap Building", "tap CapacityBuy", "tap MerchantButton", "tap MerchantItemBuy#2",
			"tap MerchantClose", "tap MinionItem1", "tap CompactEquip", "tap InventoryItemButton", "tap AchievementButton", "tap AchievementClaim#2", "wait 2");
		double blood = Session.Inventory.Blood.Amount;
		session.Start();

		Generator minion = Session.Generator("Minion");
		Assert.Equal(1, minion.totalProducers);
		Assert.Equal(1, minion.currentLevel);
		Assert.Equal("Amulet", minion.itemSlots[0].equipedItem.Name);
		Assert.False(Session.Generator("Adept").isLocked);
		Assert.Equal(1u, Session.Find<House>().Level);
		Assert.InRange(Session.Inventory.Blood.Amount, blood - 2, blood);
		Assert.Equal(850, Session.Inventory.Influence.Amount);
		Assert.True(MissionManager.Instance.GetMissions()[1].rewardClaimed);
		Assert.Equal(1, ItemInventory.Instance.GetNumberOfItems(minion.itemSlots[0].equipedItem));
		session.Do("tap Collect", "tap MerchantButton");
		Assert.Equal("225", session.Text("MerchantItemPriceLabel#2"));
	}
}
