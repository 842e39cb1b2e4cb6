/*
 * Reached directly in Initialize; TutorialManager keeps popups and dragging disabled when the next
 * screen uses this condition.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ShowConditionTutorialPreviousScreenClosed", menuName = "ScriptConfigurations/Tutorial/ShowConditions/PreviousScreenClosed", order = 1)]
public class ConditionTutorialPreviousScreenClosed: Condition
{	
	public override void Initialize()
	{
		OnConditionReached();
	}

	protected override void ConditionChanged()
	{
		
	}
}
