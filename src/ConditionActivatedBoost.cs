using UnityEngine;

[CreateAssetMenu(fileName = "HideConditionActivatedBoost", menuName = "ScriptConfigurations/Tutorial/HideConfigurations/ActivatedBoost", order = 1)]
public class ConditionActivatedBoost: Condition
{	
	public override void Initialize()
	{
		// Fires on any boost change and unsubscribes once the total global multiplier rises above
		// zero.
		Singleton<BoostManager>.Instance.onBoostsChanged += ConditionChanged;
	}

	protected override void ConditionChanged()
	{
		if(Singleton<BoostManager>.Instance.GetTotalGlobalBoostMultiplicator() > 0)
		{
			// Calling back before unsubscribing means the callback runs while this handler is
			// still registered.
			OnConditionReached();
			Singleton<BoostManager>.Instance.onBoostsChanged -= ConditionChanged;
		}
	}
}
