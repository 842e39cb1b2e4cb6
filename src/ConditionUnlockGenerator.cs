/*
 * Hide condition reached when the configured generator unlocks, or at once if already unlocked at
 * Initialize; the handler unsubscribes before reporting.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "HideConditionUnlockGenerator", menuName = "ScriptConfigurations/Tutorial/HideConfigurations/UnlockGenerator", order = 1)]
public class ConditionUnlockGenerator: ConditionGenerator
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
		generatorInScene.onUnlock -= ConditionChanged;
		OnConditionReached();
	}
}
