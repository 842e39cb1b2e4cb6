/*
 * Show condition reached at once: Initialize calls ConditionChanged, which reports immediately, so
 * the first screen appears without waiting.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "ShowConditionTutorialNewGame", menuName = "ScriptConfigurations/Tutorial/ShowConditions/NewGame", order = 1)]
public class ConditionTutorialNewGame: Condition
{	
	public override void Initialize()
	{
		ConditionChanged();
	}

	protected override void ConditionChanged()
	{
		OnConditionReached();
	}
}
