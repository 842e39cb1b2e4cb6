/*
 * Show condition reached once the player can afford the configured resource.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ShowConditionResourceReached", menuName = "ScriptConfigurations/Tutorial/ShowConditions/ResourceReached", order = 1)]
public class ConditionResourceReached: Condition
{	
	[SerializeField] private Resource ResourceToReach;

	public override void Initialize()
	{
		Singleton<PlayerInventory>.Instance.onInventoryChanged += ConditionChanged;
		// Checks immediately after subscribing, so an amount already owned reports at once instead
		// of waiting for the next inventory change.
		ConditionChanged();
	}

	protected override void ConditionChanged()
	{
		if(Singleton<PlayerInventory>.Instance.CanAfford(ResourceToReach))
		{
			Singleton<PlayerInventory>.Instance.onInventoryChanged -= ConditionChanged;
			OnConditionReached();
		}
	}
}
