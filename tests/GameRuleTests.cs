/*
 * Drives the game's Main scene through a Session, which each test opens with using so that it is
 * disposed when the test ends, and checks each rule on the live objects. Generators are looked up
 * among the scene's components by Name and items among ItemProvider's items by Name, and Owned
 * also adds one of the item to the inventory. SceneKit's Asset builds configuration assets from
 * name and value pairs. session.Start restarts the scene from what was saved, so objects are
 * fetched again after it.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using static SceneKit;

/// <summary>
/// The rules of the game's systems in the Main scene: item slot totals and locks, SaveHelper's
/// wipe and round trip, boost stacking and the global multiplier, multi-requirements, missions
/// reported once complete, and the offline earnings' cap and share.
/// </summary>
public class GameRuleTests
{
	[Fact]
	public void ItemSlotTotalsMultiplyAndNeverTurnNegative()
	{
		using Session session = new Session();
		ItemSlots slots = Generator("Minion").itemSlots;
		// Sets the seal manager's count of unlocked item slots to 2, so that both slots below
		// accept an item.
		SealManager.Instance.unlockedItemSlots.Assign(2);

		slots[0].SetItem(Owned("Ring"));
		slots[1].SetItem(Owned("Skull"));
		// The two items' production multiplicators are multiplied together, giving 6.
		Assert.Equal(6f, slots.totalProperties.ProductionMultiplicator);

		// Owned has already put one Cloak and one Amulet into the inventory, so the next two calls
		// only look them up by name; each one replaces the item the slot held.
		Owned("Cloak").Properties = new ItemProperties { ProductionAddition = 2, SpeedMultiplicator = 3 };
		Owned("Amulet").Properties = new ItemProperties { ProductionMultiplicator = 0, ProductionAddition = -5, SpeedMultiplicator = -2 };
		slots[0].SetItem(Item("Cloak"));
		slots[1].SetItem(Item("Amulet"));
		// The Amulet's multiplicator of 0 leaves the production total at 1 instead of zeroing it,
		// its speed factor of -2 does not turn the Cloak's 3 negative, and the additions 2 and -5,
		// which sum to -3, come out as 0.
		Assert.Equal(1f, slots.totalProperties.ProductionMultiplicator);
		Assert.Equal(3f, slots.totalProperties.SpeedMultiplicator);
		Assert.Equal(0f, slots.totalProperties.ProductionAddition);
	}

	/// <summary>
	/// Slot 1 refuses an item while locked and unlocks once slot 0 holds one. Emptying slot 0 locks
	/// it again, hands its item back to the inventory and drops the item's share of the totals.
	/// </summary>
	[Fact]
	public void SavedSlotsComeBackAndARelockedSlotHandsItsItemBack()
	{
		using Session session = new Session();
		ItemSlots slots = Generator("Minion").itemSlots;
		Item ring = Owned("Ring");
		Assert.True(slots[1].isLocked.value);
		Assert.False(slots[1].SetItem(ring));

		slots[0].SetItem(Owned("Crown"));
		Assert.False(slots[1].isLocked.value);
		Assert.True(slots[1].SetItem(ring));

		// After the restart the slots and the Ring are fetched again; an equipped Ring counts as
		// not held in the inventory.
		session.Start();
		slots = Generator("Minion").itemSlots;
		ring = Item("Ring");
		Assert.Equal(ring, slots[1].equipedItem);
		Assert.Equal(0, ItemInventory.Instance.GetNumberOfItems(ring));
		// Crown and Ring together give 2; once both have left the slots the total is back to 1.
		Assert.Equal(2f, slots.totalProperties.ProductionMultiplicator);

		slots[0].RemoveItem();
		Assert.True(slots[1].isLocked.value);
		Assert.Null(slots[1].equipedItem);
		Assert.Equal(1, ItemInventory.Instance.GetNumberOfItems(ring));
		Assert.Equal(1f, slots.totalProperties.ProductionMultiplicator);
	}

	[Fact]
	public void WipeKeepsOnlyChangeResistantSaves()
	{
		using Session session = new Session();
		Generator("Minion").itemSlots[0].SetItem(Owned("Ring"));
		Owned("Cloak");
		// After 2.1 s of game time the game's saves are on disk, as the two File.Exists checks
		// confirm.
		session.Do("wait 2.1");
		Assert.True(File.Exists(Path.Combine(session.SaveFolder, "GameMaster.json")));
		Assert.True(File.Exists(Path.Combine(session.SaveFolder, "GeneratorMinion.json")));

		SaveHelper.WipeAllSaves();
		// File names are sorted so the comparison does not depend on the order GetFiles returns;
		// only these four saves outlive the wipe, while GameMaster.json and the generator save are
		// removed.
		string[] kept = Directory.GetFiles(session.SaveFolder).Select(Path.GetFileName).OrderBy(name => name).ToArray();
		Assert.Equal(new[] { "ItemInventory.json", "MinionItemSlots.json", "Options.json", "Tutorial.json" }, kept);
	}

	/// <summary>
	/// The configuration gives 10 s boosts at x2 with at most 25 s stacked. The third boost is cut
	/// to 5 s and the fourth adds nothing, so the timer label shows the summed 25 s.
	/// </summary>
	[Fact]
	public void BoostsStackUpToTheMaximumAndRunOneAfterAnother()
	{
		using Session session = new Session();
		GameObject viewObject = new GameObject("TestBoostView");
		TextMeshPro timeLabel = new GameObject("TestBoostTime").AddComponent<TextMeshPro>();
		TextMeshPro multiplierLabel = new GameObject("TestBoostMultiplier").AddComponent<TextMeshPro>();
		// Add attaches a BoostView with the two labels set for the named fields, so the test can
		// read what the view writes.
		BoostView view = Add<BoostView>(viewObject, "LabelTimer", timeLabel, "LabelMultipliator", multiplierLabel);
		BoostCollection collection = new BoostCollection(Asset<BoostConfiguration>("seconds", 10, "MaxStackableSeconds", 25, "multiplicator", 2f), view);

		for (int i = 0; i < 4; i++)
		{
			collection.CreateBoost();
		}
		Assert.Equal(new[] { 10d, 10d, 5d }, collection.model.boosts.Select(boost => boost.remainingTime));
		Assert.Equal("00:00:25", timeLabel.text);
		Assert.Equal("x2", multiplierLabel.text);

		// 12 s use up the first boost's 10 s and take 2 s off the second, leaving 8 + 5 = 13 s
		// over two boosts, which run one after another.
		collection.Forward(12);
		Assert.Equal(2, collection.model.boosts.Count);
		Assert.Equal(8, collection.CurrentBoost.remainingTime, 9);
		Assert.Equal("00:00:13", timeLabel.text);

		// 13 s more use up exactly the 8 s and 5 s left, so no boost remains and the multiplier
		// falls back to x1.
		collection.Forward(13);
		Assert.Null(collection.CurrentBoost);
		Assert.Equal("00:00:00", timeLabel.text);
		Assert.Equal("x1", multiplierLabel.text);
	}

	/// <summary>
	/// Collections built with a null view still count as soon as they are created. The manager adds
	/// their multiplicators, 0.5 + 2 + 3 = 5.5, but raises a lone 0.5 to 1, and the shortest
	/// remaining time is the 5 s boost.
	/// </summary>
	[Fact]
	public void GlobalBoostAddsTheCollectionsAndIsNeverBelowOne()
	{
		using Session session = new Session();
		BoostManager manager = BoostManager.Instance;
		Assert.Equal(1f, manager.GetTotalGlobalBoostMultiplicator());

		new BoostCollection(Asset<BoostConfiguration>("seconds", 10, "MaxStackableSeconds", 10, "multiplicator", 0.5f), null).CreateBoost();
		Assert.Equal(1f, manager.GetTotalGlobalBoostMultiplicator());

		new BoostCollection(Asset<BoostConfiguration>("seconds", 10, "MaxStackableSeconds", 10, "multiplicator", 2f), null).CreateBoost();
		new BoostCollection(Asset<BoostConfiguration>("seconds", 5, "MaxStackableSeconds", 10, "multiplicator", 3f), null).CreateBoost();
		Assert.Equal(5.5f, manager.GetTotalGlobalBoostMultiplicator());
		Assert.Equal(TimeSpan.FromSeconds(5), manager.GetShortestTimeOfGlobalBoosts());
	}

	/// <summary>
	/// The parts are 10 producers and level 2, and progress is their mean. 5 producers give 0.5 / 2
	/// = 0.25 and 10 give 0.5; level 1 of 2 adds 0.25 more and level 2 brings the total to 1, the
	/// only point where isCompleted turns true. Initialize and Start come before any read, and End
	/// comes last.
	/// </summary>
	[Fact]
	public void MultiRequirementIsTheMeanOfItsPartsAndCompleteOnlyWithAll()
	{
		using Session session = new Session();
		Generator minion = Generator("Minion");
		RequirementMultiRequirement requirement = Asset<RequirementMultiRequirement>("requirements", new Requirement[]
		{
			Asset<RequirementGeneratorAmount>("GeneratorThisAppliesTo", minion, "NumberOfProducersToReach", 10d),
			Asset<RequirementGeneratorLevel>("GeneratorThisAppliesTo", minion, "levelToReach", 2),
		});
		requirement.Initialize();
		requirement.Start();
		Assert.Equal(0f, requirement.progress.value);

		minion.AddProducers(5);
		Assert.Equal(0.25f, requirement.progress.value, 5);
		minion.AddProducers(5);
		Assert.Equal(0.5f, requirement.progress.value, 5);
		Assert.False(requirement.isCompleted.value);

		minion.currentLevel = 1;
		Assert.Equal(0.75f, requirement.progress.value, 5);
		Assert.False(requirement.isCompleted.value);
		minion.currentLevel = 2;
		Assert.Equal(1f, requirement.progress.value, 5);
		Assert.True(requirement.isCompleted.value);
		requirement.End();
	}

	[Fact]
	public void MissionIsReportedOnlyWhenItBecomesComplete()
	{
		using Session session = new Session();
		// With 950 more blood the Adept can be bought, and the purchase completes a mission, shown
		// by the printed analytics line.
		Session.Inventory.AddResource(new Resource(ResourceType.BLOOD, 950));
		Assert.Contains("mission_completed missionNumber=2", session.Do("tap AdeptBuy"));
		Assert.True(MissionManager.Instance.GetMissions()[4].isCompleted);

		// The next purchase prints no second report, and the mission at index 4 no longer reads as
		// complete.
		Assert.DoesNotContain("mission_completed", session.Do("tap MinionBuy"));
		Assert.False(MissionManager.Instance.GetMissions()[4].isCompleted);
		Assert.Equal("Unlock <uppercase>Adept</uppercase>", session.Text("AchievementNoticeText"));
	}

	[Fact]
	public void OfflineTimeIsCappedAtADayAndPaysAFortiethOfTheProduction()
	{
		using Session session = new Session();
		session.Do("tap MinionBuy", "tap MinionBuy", "wait 2.1");
		Assert.Equal(2, Generator("Minion").totalProducers);
		// The timestamp is moved three days back, past the one-day cap, and written in
		// DateTime.ToBinary form.
		File.WriteAllText(Path.Combine(session.SaveFolder, "GameMaster.json"),
			"{\"timeStamp\":" + DateTime.Now.AddDays(-3).ToBinary() + ",\"isChangeResistant\":false}");

		// Restarting reads the altered save, so the offline panel reports earnings for the capped
		// day.
		session.Start();
		// A day of two minions, each making 1 blood every 0.5 s: 345600 blood, a fortieth paid.
		Assert.Equal("8.64 K", session.Text("OfflineBlood"));
		Assert.Equal("0", session.Text("OfflineInfluence"));
		double blood = Session.Inventory.Blood.Amount;
		session.Do("tap Collect");
		// Collecting pays exactly the 8640 shown, compared to 6 digits to absorb floating error.
		Assert.Equal(blood + 8640, Session.Inventory.Blood.Amount, 6);
	}

	private static Generator Generator(string name)
	{
		// Gives null when no generator has that name, as Array.Find returns the default.
		return Array.Find(UnityEngine.Object.FindObjectsOfType<Generator>(), generator => generator.Name == name);
	}

	private static Item Item(string name)
	{
		// Gives null when no item has that name.
		return Array.Find(ItemProvider.Instance.GetAllItems(), item => item.Name == name);
	}

	/// <summary>
	/// The item, one of which is added to the item inventory.
	/// </summary>
	private static Item Owned(string name)
	{
		Item item = Item(name);
		ItemInventory.Instance.AddItem(item);
		return item;
	}
}
