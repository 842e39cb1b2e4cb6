/*
 * Reached when a rewarded-ad popup closes; other popups are ignored.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ShowConditionBoostPopupShown", menuName = "ScriptConfigurations/Tutorial/ShowConditions/BoostPopupShown", order = 1)]
public class ConditionBoostPopupShown: Condition
{
	public override void Initialize()
	{
		SceneSingleton<PopupManager>.Instance.onPopupClosed += OnPopupClosed;
	}

	void OnPopupClosed(Popup popupShown)
	{
		// Only PopupRewardedAd closes count; the handler then unsubscribes itself, so the
		// condition reports once.
		if(popupShown is PopupRewardedAd)
		{
			ConditionChanged();
		}
	}

	protected override void ConditionChanged()
	{
		OnConditionReached();
		SceneSingleton<PopupManager>.Instance.onPopupClosed -= OnPopupClosed;
	}
}
