/*
 * Reached by the first item bought from the Merchant, whatever the item; the handler ignores its
 * argument and unsubscribes after reporting.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "HideConditionBuyUpgrade", menuName = "ScriptConfigurations/Tutorial/HideConfigurations/BuyUpgrade", order = 1)]
public class ConditionBuyUpgrade: Condition
{
	public override void Initialize()
	{
		SceneSingleton<Merchant>.Instance.onItemBought += OnItemBought;
	}

	void OnItemBought(Item upgrade)
	{
		ConditionChanged();
	}

	protected override void ConditionChanged()
	{
		OnConditionReached();
		SceneSingleton<Merchant>.Instance.onItemBought -= OnItemBought;
	}
}
