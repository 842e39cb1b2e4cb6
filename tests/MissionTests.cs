/*
 * Plays missions and crypt seals through the screen and checks their shown text together with the
 * state they change in PlayerInventory, ItemInventory, BoostManager and the Minion generator. The
 * first test walks the achievement list: a mission completes, its notice and the button's reward
 * trigger appear, and claiming it pays out and shortens the list. The second test unlocks the
 * three seals in turn. Each takes its sacrifice, and its reward arrives through
 * MissionCompleteCollect.
 */
using Xunit;

/// <summary>
/// Missions with every reward type, the crypt seals, and the messages they show in the generic
/// popup.
/// </summary>
public class MissionTests
{
	[Fact]
	public void MissionsNotifyCompletionAndGrantTheirRewardsWhenClaimed()
	{
		using Session session = new Session();
		session.Do("tap AchievementButton");
		Assert.Equal("Create 5 <uppercase>Minion</uppercase>S", session.Text("AchievementText#1"));
		Assert.Contains("AchievementClaim sprite=Disabled", session.Show("AchievementClaim#2"));
		session.Do("tap AchievementClose", "tap MinionBuy");
		// After one of the five minions, the first mission's progress bar reports size=25x10.
		Assert.Contains("size=25x10", session.Do("tap AchievementButton", "show AchievementProgress#1"));

		// Buying the adept completes mission 1. That logs an analytics line, shows the notice and
		// flags unclaimed rewards on the button.
		string output = session.Do("tap AdeptBuy");
		Assert.Contains("Analytics: mission_completed missionNumber=1", output);
		Assert.Equal("Unlock <uppercase>Adept</uppercase>", session.Text("AchievementNoticeText"));
		Assert.Contains("AchievementButton sprite=AchievementButtonReward trigger=rewardsUnclaimed", session.Show("AchievementButton"));
		// This claim pays an item, the second entry of ItemProvider's list, and leaves four
		// missions listed.
		session.Do("tap AchievementClaim#2");
		Assert.Equal(1, ItemInventory.Instance.GetNumberOfItems(Session.Find<ItemProvider>().GetAllItems()[1]));
		Assert.Equal(4, session.Show("AchievementList").Split("Achievement(Clone)").Length - 1);

		// The extra 100 blood pays for the speed-up that completes the next mission, and claiming
		// it sets the global boost multiplier to 5.
		Session.Inventory.AddResource(new Resource(ResourceType.BLOOD, 100));
		session.Do("tap MinionSpeedUp", "tap AchievementClaim#2");
		Assert.Equal(5, BoostManager.Instance.GetTotalGlobalBoostMultiplicator());
		session.Do("tap MerchantButton", "tap MerchantItemBuy#1", "tap AchievementButton");
		double blood = Session.Inventory.Blood.Amount;
		// The next claim pays blood, measured against the amount just before it: +200.
		session.Do("tap AchievementClaim#2");
		Assert.Equal(blood + 200, Session.Inventory.Blood.Amount);

		// After two seconds and a fresh start on the same saves, the offline popup's Collect is
		// tapped, and the reloaded list holds two entries.
		session.Do("wait 2");
		session.Start();
		session.Do("tap Collect", "tap AchievementButton");
		Assert.Equal(2, session.Show("AchievementList").Split("Achievement(Clone)").Length - 1);
	}

	[Fact]
	public void SealsSacrificeTheirRequirementAndGrantTheirRewardInOrder()
	{
		using Session session = new Session();
		// 600 blood covers the first seal's 500 sacrifice. Taking 300 away leaves 300, so Unlock
		// is disabled until the blood is added back.
		Session.Inventory.AddResource(new Resource(ResourceType.BLOOD, 600));
		Assert.Contains("SealButton2 sprite=Locked", session.Show("SealButton2"));
		session.Do("tap SealButton1");
		Assert.Equal("Seal of Blood", session.Text("SealName"));
		Assert.Equal("500 Blood", session.Text("SealSacrifice"));
		Session.Inventory.SubtractResource(new Resource(ResourceType.BLOOD, 300));
		Assert.Contains("SealUnlock sprite=Disabled", session.Show("SealUnlock"));
		Session.Inventory.AddResource(new Resource(ResourceType.BLOOD, 300));

		// Unlocking takes 500 of the 600, leaving 200. The 500 influence reward arrives on
		// collect: 1000 + 500 = 1500.
		session.Do("tap SealUnlock");
		Assert.Equal(200, Session.Inventory.Blood.Amount);
		Assert.Equal("<sprite name=\"Influence\"> 500 Influence", session.Text("MissionRewardText"));
		session.Do("tap MissionCompleteCollect");
		Assert.Equal(1500, Session.Inventory.Influence.Amount);
		Assert.Contains("CryptSprite sprite=Crypt1", session.Show("CryptSprite"));
		Assert.Contains("SealButton2 sprite=Seal2", session.Show("SealButton2"));
		// Five seconds later a popup announces the new slot, and slot 2 is unlocked.
		session.Do("wait 5");
		Assert.Equal("New Item Slot!", session.Text("GenericHeader"));
		Assert.Contains("MinionItem2 sprite=ItemSlot\n", session.Show("MinionItem2"));

		Generator minion = Session.Generator("Minion");
		// The minion gets 12 extra producers and level 3 before the second seal. Afterwards it has
		// 2 producers and level 1, and the reward is the fifth item in ItemProvider's list.
		minion.AddProducers(12);
		minion.currentLevel = 3;
		session.Do("tap GenericClose", "tap SealButton2", "tap SealUnlock", "tap MissionCompleteCollect");
		Assert.Equal(2, minion.totalProducers);
		Assert.Equal(1, minion.currentLevel);
		Assert.Equal(1, ItemInventory.Instance.GetNumberOfItems(Session.Find<ItemProvider>().GetAllItems()[4]));

		// With five dukes the third seal unlocks. It raises the global boost to 10, shows crypt 3
		// and the congratulations popup, and logs game completion.
		Session.Generator("Duke").AddProducers(5);
		string output = session.Do("tap SealButton3", "tap SealUnlock", "tap MissionCompleteCollect", "wait 3");
		Assert.Equal(10, BoostManager.Instance.GetTotalGlobalBoostMultiplicator());
		Assert.Contains("CryptSprite sprite=Crypt3", session.Show("CryptSprite"));
		Assert.Equal("Congratulations!", session.Text("GenericHeader"));
		Assert.Contains("Analytics: game_completed game_completed=True", output);
	}
}
