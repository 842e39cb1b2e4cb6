/*
 * Checks time-based progress: an ad that starts a boost doubling production for a limited time,
 * offline earnings offered after a pause, and that every saved system comes back the same in a
 * separate process. Session.Start reloads from the same save folder with fresh statics.
 * Session.Restart runs the example as a new dotnet process fed commands on standard input, so both
 * show only what was actually written to the saves.
 */
using Xunit;

/// <summary>
/// Boosts, offline earnings and saving.
/// </summary>
public class ProgressTests
{
	[Fact]
	public void WatchingTheAdCreatesABoostThatMultipliesProductionUntilItRunsOut()
	{
		using Session session = new Session();
		// The ad lasts five seconds: after one second its timer reads 00:04, and no multiplier is
		// shown yet.
		session.Do("tap MinionBuy", "tap BoostButton", "tap WatchAd", "wait 1");
		Assert.Equal("00:04", session.Text("AdTimer"));
		Assert.Contains("BoostMultiplier\n", session.Show("BoostMultiplier"));
		// Just past the ad's end the popup closes and a x2 boost starts with 00:00:59 left,
		// doubling 1 Blood to 2.
		session.Do("wait 4.05");
		Assert.False(session.Visible("AdPopup"));
		Assert.Equal("x2", session.Text("BoostMultiplier"));
		Assert.Equal("00:00:59", session.Text("BoostTime"));
		Assert.Equal("2 Blood", session.Text("MinionProduction"));

		// The boost survives a start on the same saves and keeps counting down from where it was.
		session.Do("wait 2");
		session.Start();
		Assert.Equal("x2", session.Text("BoostMultiplier"));
		Assert.Equal("00:00:58", session.Text("BoostTime"));
		// Waiting out the rest ends the boost: the multiplier is back to 1 and production to 1
		// Blood.
		session.Do("wait 59");
		Assert.Equal(1, BoostManager.Instance.GetTotalGlobalBoostMultiplicator());
		Assert.Contains("BoostMultiplier\n", session.Show("BoostMultiplier"));
		Assert.Equal("1 Blood", session.Text("MinionProduction"));
	}

	[Fact]
	public void TimeAwayOffersAFortiethOfTheProductionOnceOrTwiceAfterTheAd()
	{
		using Session session = new Session();
		// After a 600-second pause with one minion, the offer is 30 blood, or 60 for the doubled
		// choice, and no influence.
		session.Do("tap MinionBuy", "pause 600", "wait 0.05");
		Assert.Equal("30", session.Text("OfflineBlood"));
		Assert.Equal("60", session.Text("OfflineBloodX2"));
		Assert.Equal("0", session.Text("OfflineInfluence"));
		double blood = Session.Inventory.Blood.Amount;
		session.Do("tap Collect");
		Assert.Equal(blood + 30, Session.Inventory.Blood.Amount);

		// A second pause repeats the offer. CollectX2 plays the ad first, so the payout is read
		// only after the five-second wait.
		session.Do("pause 600", "wait 0.05");
		blood = Session.Inventory.Blood.Amount;
		session.Do("tap CollectX2", "wait 5.05");
		// Twice the earnings, and what the minion made while the ad played.
		Assert.InRange(Session.Inventory.Blood.Amount, blood + 60 + 9, blood + 60 + 11);
	}

	[Fact]
	public void EverySystemComesBackAsItWasInANewProcess()
	{
		using Session session = new Session();
		Session.Inventory.AddResource(new Resource(ResourceType.BLOOD, 700));
		// This chain changes every saved system: generators, capacity, a seal, bought and equipped
		// items, a claimed mission and a running boost.
		session.Do("tap MinionBuy", "tap MinionSpeedUp", "tap AdeptBuy", "tap Building", "tap CapacityBuy",
			"tap SealButton1", "tap SealUnlock", "tap MissionCompleteCollect", "wait 5", "tap GenericClose",
			"tap MerchantButton", "tap MerchantItemBuy#1", "tap MerchantItemBuy#2", "tap MerchantClose",
			"tap MinionItem2", "tap CompactEquip", "tap InventoryItemButton#1", "tap AchievementButton", "tap AchievementClaim#2",
			"tap AchievementClose", "tap BoostButton", "tap WatchAd", "wait 5.1", "wait 2");

		// Only what reached the save folder can reproduce these values in the new process, and any
		// printed error fails the test.
		string output = session.Restart("wait 1", "tap Collect", "show MinionView", "show AdeptBuy", "show Crypt", "show Inventory", "show GlobalBoost",
			"tap Building", "show CapacityLabel", "tap InventoryButton", "show InventoryItemCount", "tap InventoryClose",
			"tap MerchantButton", "show MerchantRows", "tap MerchantClose", "tap AchievementButton", "show AchievementList");
		Assert.DoesNotContain("error", output);
		Assert.Contains("MinionCount \"1\"", output);
		Assert.Contains("MinionSpeedUpPrice \"100\"", output);
		Assert.Contains("MinionItem2Icon sprite=RingSmall", output);
		Assert.Contains("AdeptBuy sprite=Frame\n", output);
		Assert.Contains("SealButton2 sprite=Seal2", output);
		Assert.Contains("Influence \"1.25 K\"", output);
		Assert.Contains("BoostMultiplier \"x2\"", output);
		// Capacity is read after the offline Collect, and it reports no coffins used out of 20.
		Assert.Contains("Used Coffins: 0 / 20", output);
		Assert.Contains("InventoryItemCount \"x2\"", output);
		Assert.Contains("MerchantItemOwned \"0\"", output);
		Assert.Contains("MerchantItemOwned \"2\"", output);
		Assert.Contains("MerchantItemPriceLabel \"225\"", output);
		// The achievement list keeps four entries after the one claim.
		Assert.Equal(4, output.Split("Achievement(Clone)").Length - 1);
	}
}
