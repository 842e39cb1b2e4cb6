/*
 * Reached once the player can afford the configured resource, tested on each inventory change but
 * not at Initialize; the tutorial continue button stays hidden throughout.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "HideConditionOwnMinimumResource", menuName = "ScriptConfigurations/Tutorial/HideConfigurations/OwnMinimumResource", order = 1)]
public class ConditionOwnMinimumResource: Condition
{
	[SerializeField] private Resource ResourceToOwn;

	public override void Initialize()
	{
		SceneSingleton<TutorialManager>.Instance.SetContinueButtonEnabled(false);
		Singleton<PlayerInventory>.Instance.onInventoryChanged += ConditionChanged;
	}

	protected override void ConditionChanged()
	{
		if(Singleton<PlayerInventory>.Instance.CanAfford(ResourceToOwn))
		{
			// Unsubscribes before reporting, so inventory changes during the next screen no longer
			// reach this check.
			SceneSingleton<TutorialManager>.Instance.SetContinueButtonEnabled(false);
			Singleton<PlayerInventory>.Instance.onInventoryChanged -= ConditionChanged;
			OnConditionReached();
		}
	}
}
