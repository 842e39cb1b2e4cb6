using UnityEngine;

[CreateAssetMenu(fileName = "HideConditionActivatedBoost", menuName = "ScriptConfigurations/Tutorial/HideConfigurations/ActivatedBoost", order = 1)]
public class ConditionActivatedBoost: Condition
{	
	public override void Initialize()
	{
		// Fires on any boost change and unsubscribes once a boost is active, i.e. the total global
		// multiplier rises above 1.
		Singleton<BoostManager>.Instance.onBoostsChanged += ConditionChanged;
	}

	protected override void ConditionChanged()
	{
		if(Singleton<BoostManager>.Instance.GetTotalGlobalBoostMultiplicator() > 1)
		{
			// Calling back before unsubscribing means the callback runs while this handler is
			// still registered.
			OnConditionReached();
			Singleton<BoostManager>.Instance.onBoostsChanged -= ConditionChanged;
		}
	}
}
