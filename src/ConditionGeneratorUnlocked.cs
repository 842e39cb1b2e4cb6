/*
 * Show condition reached when the configured generator unlocks; Initialize subscribes first, then
 * fires at once if it is already unlocked, and reaching unsubscribes.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ShowConditionGeneratorUnlocked", menuName = "ScriptConfigurations/Tutorial/ShowConditions/GeneratorUnlocked", order = 1)]
public class ConditionGeneratorUnlocked: ConditionGenerator
{
	public override void Initialize()
	{
		base.Initialize();
		generatorInScene.onUnlock += ConditionChanged;

		if(!generatorInScene.isLocked)
		{
			ConditionChanged();
		}
	}

	protected override void ConditionChanged()
	{
		OnConditionReached();
		generatorInScene.onUnlock -= ConditionChanged;
	}
}
