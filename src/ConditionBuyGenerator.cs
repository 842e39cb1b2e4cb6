/*
 * Reached once the configured generator owns at least the set number of producers; checked after
 * each purchase only, never at Initialize.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "HideConditionBuyGenerator", menuName = "ScriptConfigurations/Tutorial/HideConfigurations/BuyGenerator", order = 1)]
public class ConditionBuyGenerator: ConditionGenerator
{
	[SerializeField] int numberOfGeneratorsToBuy;

	public override void Initialize()
	{
		base.Initialize();
		GameBehavior.Assert(numberOfGeneratorsToBuy != 0);
		generatorInScene.onBuy += ConditionChanged;
	}

	protected override void ConditionChanged()
	{
		// Needing 3, the buy that reaches 3 producers reports and unsubscribes.
		if(generatorInScene.totalProducers >= numberOfGeneratorsToBuy)
		{
			OnConditionReached();
			generatorInScene.onBuy -= ConditionChanged;
		}
	}
}
