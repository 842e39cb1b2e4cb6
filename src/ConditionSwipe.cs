/*
 * Reached when the player drags past the first page.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "HideConditionSwipe", menuName = "ScriptConfigurations/Tutorial/HideConfigurations/Swipe", order = 1)]
public class ConditionSwipe: Condition
{
	public override void Initialize()
	{
		SceneSingleton<DragController>.Instance.onPageChanged += OnPageChanged;
		// TutorialManager disables dragging while a screen shows, so this re-enables it for the
		// swipe to be possible.
		SceneSingleton<DragController>.Instance.IsEnabled = true;
	}

	void OnPageChanged(int pageNumber)
	{
		// Page 2 or higher counts.
		if(pageNumber > 1)
		{
			ConditionChanged();
		}
	}

	protected override void ConditionChanged()
	{
		OnConditionReached();
		SceneSingleton<DragController>.Instance.onPageChanged -= OnPageChanged;
	}
}
