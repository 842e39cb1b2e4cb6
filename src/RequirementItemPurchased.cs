/*
 * Requirement met once a given item is bought from the merchant or is already owned. The purchase
 * listener is added in Initialize rather than in Start, and removed in End.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "RequirementItemPurchased", menuName = "ScriptConfigurations/Requirement/UpgradeBought", order = 1)]
public class RequirementItemPurchased : Requirement {
	public Item Item;

	public override void Initialize() {
		base.Initialize();
		SceneSingleton<Merchant>.Instance.onItemBought += OnItemBought;
	}

	public override void Start() {
		// Progress resets to 0, then jumps to 1 if at least one copy of the item is already in the
		// inventory.
		progress.Assign(0);
		if (Singleton<ItemInventory>.Instance.GetNumberOfItems(Item) >= 1) {
			progress.Assign(1);
			isCompleted.Assign(true);
		}
	}

	public override void End() {
		SceneSingleton<Merchant>.Instance.onItemBought -= OnItemBought;
	}

	void OnItemBought(Item item) {
		// Purchases of other items are ignored.
		if (item == Item) {
			progress.Assign(1);
			isCompleted.Assign(true);
		}
	}

	public override string GetDescription() {
		return "Purchase " + StringHelper.Uppercase(Item.Name) + " at the " + StringHelper.Uppercase("Merchant");
	}

	public override Sprite GetIconSmall() {
		return Item.SmallIcon;
	}

	public override Sprite GetIconLarge() {
		return Item.Icon;
	}
}
