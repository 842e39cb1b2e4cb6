/*
 * Builds the item, boost, mission and seal assets that the Main scene gives to its item provider,
 * mission manager, seal manager and ad popup. Each asset is made through SceneKit's Asset and Set,
 * with each field name given as a string next to its value. The items are made first because
 * missions and seals reward or require them by reference. The boost configurations are made before
 * the missions and seals that grant them, and the minion, adept and duke generators passed in are
 * the targets of the generator requirements.
 */
using UnityEngine;
using static SceneKit;

/// <summary>
/// The assets of the Main scene, made in code as the editor would keep them: items, boost
/// configurations, missions and seals with their requirements and rewards.
/// </summary>
public class GameAssets
{
	/// <summary>
	/// Single item fields let the missions and seals below refer to particular items; Items holds
	/// the same five objects in one array for ItemProvider.
	/// </summary>
	public Item Ring, Amulet, Cloak, Crown, Skull;
	public Item[] Items;
	public BoostConfiguration AdBoost, MissionBoost, SealBoost;
	public MissionList Missions;
	public Seal[] Seals;

	public GameAssets(Generator minion, Generator adept, Generator duke)
	{
		// Every item is priced in influence, and each gets one effect through its properties, e.g.
		// Ring has ProductionMultiplicator 2 and Crown has AdditionalItemSlot 1.
		Ring = MakeItem("Ring", "A ring of old blood", Influence(100), new ItemProperties { ProductionMultiplicator = 2 });
		Amulet = MakeItem("Amulet", "Warm to the touch", Influence(150), new ItemProperties { ProductionAddition = 1 });
		Cloak = MakeItem("Cloak", "Swift as the night", Influence(200), new ItemProperties { SpeedMultiplicator = 2 });
		Crown = MakeItem("Crown", "Heavy is the head", Influence(300), new ItemProperties { AdditionalItemSlot = 1 });
		Skull = MakeItem("Skull", "Found in the crypt", Influence(1000), new ItemProperties { ProductionMultiplicator = 3 });
		// Skull is kept off the merchant; in these assets it is obtained only as the reward of
		// seal 2.
		Skull.PurchaseableAtMerchant = false;
		Items = new[] { Ring, Amulet, Cloak, Crown, Skull };

		// All three boosts last whole minutes with zero seconds; the sprite names BoostX5 and
		// BoostX10 used below match the multiplicators of MissionBoost and SealBoost.
		AdBoost = Asset<BoostConfiguration>("minutes", 1, "seconds", 0, "MaxStackableMinutes", 3, "multiplicator", 2f);
		MissionBoost = Asset<BoostConfiguration>("minutes", 2, "seconds", 0, "MaxStackableMinutes", 2, "multiplicator", 5f);
		SealBoost = Asset<BoostConfiguration>("minutes", 5, "seconds", 0, "MaxStackableMinutes", 5, "multiplicator", 10f);

		// Five missions, each pairing one requirement with one reward, e.g. the first needs 5
		// minions and pays 100 blood, and the second needs the adept unlocked and gives the
		// Amulet.
		Missions = Asset<MissionList>("missions", new Mission[]
		{
			MakeMission<Mission>(Asset<RequirementGeneratorAmount>("GeneratorThisAppliesTo", minion, "NumberOfProducersToReach", 5d), RewardResource(Blood(100))),
			MakeMission<Mission>(Asset<RequirementGeneratorUnlocked>("GeneratorToUnlock", adept), Asset<RewardItem>("ItemIcon", Sprite("Amulet"), "item", Amulet)),
			MakeMission<Mission>(Asset<RequirementGeneratorLevel>("GeneratorThisAppliesTo", minion, "levelToReach", 1), Asset<RewardBooster>("BoosterIcon", Sprite("BoostX5"), "BoostConfiguration", MissionBoost)),
			MakeMission<Mission>(Asset<RequirementItemPurchased>("Item", Ring), RewardResource(Blood(200))),
			MakeMission<Mission>(Asset<RequirementInventory>("ResourceToReach", Blood(1000)), RewardResource(Influence(500))),
		});

		// Seal 2 joins two minion requirements, 10 producers and level 2, under one
		// multi-requirement; only seal 1 passes true for unlocking an item slot.
		Seals = new[]
		{
			MakeSeal(1, "Seal of Blood", Color.red, true, Asset<RequirementInventory>("ResourceToReach", Blood(500)), RewardResource(Influence(500))),
			MakeSeal(2, "Seal of Servants", Color.green, false, Asset<RequirementMultiRequirement>("requirements", new Requirement[]
			{
				Asset<RequirementGeneratorAmount>("GeneratorThisAppliesTo", minion, "NumberOfProducersToReach", 10d),
				Asset<RequirementGeneratorLevel>("GeneratorThisAppliesTo", minion, "levelToReach", 2),
			}), Asset<RewardItem>("ItemIcon", Sprite("Skull"), "item", Skull)),
			MakeSeal(3, "Seal of Power", Color.white, false, Asset<RequirementGeneratorAmount>("GeneratorThisAppliesTo", duke, "NumberOfProducersToReach", 5d), Asset<RewardBooster>("BoosterIcon", Sprite("BoostX10"), "BoostConfiguration", SealBoost)),
		};
	}

	/// <summary>
	/// Both icons are looked up from the item name, so Ring needs sprites Ring and RingSmall; every
	/// item's price grows through Exponential(1, 1.5).
	/// </summary>
	private static Item MakeItem(string name, string description, Resource price, ItemProperties properties)
	{
		return Asset<Item>("Name", name, "Description", description, "Icon", Sprite(name), "SmallIcon", Sprite(name + "Small"),
			"Price", price, "PriceIncreaseCalculator", Exponential(1, 1.5), "Properties", properties);
	}

	private static Reward RewardResource(Resource resource)
	{
		return Asset<RewardResource>("Reward", resource);
	}

	/// <summary>
	/// Generic so that MakeSeal can build a Seal with the same requirement and reward fields as a
	/// plain Mission.
	/// </summary>
	private static T MakeMission<T>(Requirement requirement, Reward reward) where T : Mission
	{
		return Asset<T>("Requirement", requirement, "Reward", reward);
	}

	/// <summary>
	/// Builds the mission part first, then sets the seal fields on that same object; the number
	/// picks the sprites, e.g. 2 gives Number2 and Seal2.
	/// </summary>
	private static Seal MakeSeal(int number, string name, Color color, bool unlocksItemSlot, Requirement requirement, Reward reward)
	{
		return Set(MakeMission<Seal>(requirement, reward), "Name", name, "SealNumber", number, "Color", color, "UnlocksItemSlot", unlocksItemSlot,
			"NumberSprite", Sprite("Number" + number), "SealColorSprite", Sprite("Seal" + number));
	}
}
