/*
 * Requirement met while the player holds at least a target amount of one resource. It listens to
 * inventory changes between Start and End and recalculates on each change.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "MissionConfig", menuName = "ScriptConfigurations/Requirement/InventoryReached", order = 1)]
public class RequirementInventory : Requirement {
	[SerializeField] Resource ResourceToReach;

	public override void Start() {
		Singleton<PlayerInventory>.Instance.onInventoryChanged += UpdateRequirement;
		UpdateRequirement();
	}

	public override void End() {
		Singleton<PlayerInventory>.Instance.onInventoryChanged -= UpdateRequirement;
	}

	void UpdateRequirement() {
		// Progress is the amount held divided by the target, capped at 1: holding 30 toward a
		// target of 120 gives 0.25.
		progress.Assign(Mathf.Min(1, (float)(Singleton<PlayerInventory>.Instance.GetResource(ResourceToReach.Type).Amount / ResourceToReach.Amount)));
		// Unlike the generator requirements, completion is reassigned both ways, so spending below
		// the target turns it back to false.
		if (Singleton<PlayerInventory>.Instance.CanAfford(ResourceToReach)) {
			isCompleted.Assign(true);
		} else {
			isCompleted.Assign(false);
		}
	}

	public override string GetDescription() {
		return "Store " + StringHelper.Uppercase(ResourceToReach.ToString()) + " " + ResourceToReach.GetTypeString();
	}

	public override Sprite GetIconSmall() {
		return SceneSingleton<ViewHelper>.Instance.GetResourceIcon(ResourceToReach.Type);
	}

	public override Sprite GetIconLarge() {
		return SceneSingleton<ViewHelper>.Instance.GetResourceIcon(ResourceToReach.Type);
	}

	public override void Sacrifice() {
		// Sacrifice expects the target amount to be affordable and then subtracts it.
		GameBehavior.Assert(Singleton<PlayerInventory>.Instance.CanAfford(ResourceToReach));
		Singleton<PlayerInventory>.Instance.SubtractResource(ResourceToReach);
	}

	public override string GetSacrificeText() {
		return ResourceToReach.ToString() + " " + ResourceToReach.GetTypeString();
	}
}
