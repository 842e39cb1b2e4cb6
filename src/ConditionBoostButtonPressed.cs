/*
 * Reached the first time the button tagged BoostButton triggers; Initialize finds it in the scene,
 * and the handler unsubscribes after reporting so later presses are ignored.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "HideConditionBoostButtonPressed", menuName = "ScriptConfigurations/Tutorial/HideConfigurations/BoostButtonPressed", order = 1)]
public class ConditionBoostButtonPressed: Condition
{
	SpriteButton button;
	public override void Initialize()
	{
		button = GameObject.FindGameObjectWithTag("BoostButton").GetComponent<SpriteButton>();
		button.onTrigger += ConditionChanged;
	}

	protected override void ConditionChanged()
	{
		OnConditionReached();
		button.onTrigger -= ConditionChanged;
	}
}
