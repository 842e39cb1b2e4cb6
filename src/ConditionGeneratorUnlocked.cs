using UnityEngine;

[CreateAssetMenu(fileName = "ShowConditionGeneratorUnlocked", menuName = "ScriptConfigurations/Tutorial/ShowConditions/GeneratorUnlocked", order = 1)]
public class ConditionGeneratorUnlocked: ConditionGenerator
{
	public override void Initialize()
	{
		base.Initialize();

		// Unlike the hide variant, an already unlocked generator is not checked here and waits for
		// an unlock event.
		generatorInScene.onUnlock += ConditionChanged;
	}

	protected override void ConditionChanged()
	{
		OnConditionReached();
		generatorInScene.onUnlock -= ConditionChanged;
	}
}
