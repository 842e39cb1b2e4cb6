/*
 * Reached when the configured generator's current level reaches levelToReach, checked on each
 * level change only, so a level already reached waits for the next change.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "HideConditionSpeedupGenerator", menuName = "ScriptConfigurations/Tutorial/HideConfigurations/SpeedupGenerator", order = 1)]
public class ConditionSpeedupGenerator: ConditionGenerator
{
	[SerializeField] double levelToReach;

	public override void Initialize()
	{
		base.Initialize();
		generatorInScene.onLevelChanged += ConditionChanged;
	}

	protected override void ConditionChanged()
	{
		if(generatorInScene.currentLevel >= levelToReach)
		{
			OnConditionReached();
			generatorInScene.onLevelChanged -= ConditionChanged;
		}
	}
}
