/*
 * Reached when the tutorial continue button is clicked.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "HideConditionClick", menuName = "ScriptConfigurations/Tutorial/HideConfigurations/Click", order = 1)]
public class ConditionTutorialClick: Condition
{
	public override void Initialize()
	{
		SceneSingleton<TutorialManager>.Instance.SetContinueButtonEnabled(true);
		// Assigns rather than adds, replacing any earlier handler; TutorialManager forwards
		// continue button triggers to this field.
		SceneSingleton<TutorialManager>.Instance.onContinueClick = ConditionChanged;
	}

	protected override void ConditionChanged()
	{
		SceneSingleton<TutorialManager>.Instance.SetContinueButtonEnabled(false);
		// An empty action, so later clicks do nothing.
		SceneSingleton<TutorialManager>.Instance.onContinueClick = () => {};
		OnConditionReached();
	}
}
