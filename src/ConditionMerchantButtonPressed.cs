/*
 * Reached on the first trigger of the button tagged MerchantButton, found in the scene at
 * Initialize; the handler unsubscribes before reporting, so later presses do nothing.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "HideConditionMerchantButtonPressed", menuName = "ScriptConfigurations/Tutorial/HideConfigurations/MerchantButtonPressed", order = 1)]
public class ConditionMerchantButtonPressed: Condition
{
	SpriteButton button;
	public override void Initialize()
	{
		button = GameObject.FindGameObjectWithTag("MerchantButton").GetComponent<SpriteButton>();
		button.onTrigger += ConditionChanged;
	}

	protected override void ConditionChanged()
	{
		button.onTrigger -= ConditionChanged;
		OnConditionReached();
	}
}
