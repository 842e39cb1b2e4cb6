using UnityEngine;

public class ButtonOpenPopup : SpriteButton {
	// PURPOSE: Access & open a popup by button press
	#pragma warning disable CS0414
	[Space]
	[SerializeField] private Popup PopupToOpen;
	#pragma warning restore CS0414

	protected override void Awake() {
		// PURPOSE: Verify Popup is not null and define behavior for button action.
		base.Awake();

		AssertNotNull(PopupToOpen);

		// This acts as a toggle. A press while this popup is the active one closes it; otherwise
		// ShowPopup is asked to display it.
		onTrigger += () => {
			// PopupToOpen is already open, close it
			if(SceneSingleton<PopupManager>.Instance.GetActivePopup() == PopupToOpen) {
				SceneSingleton<PopupManager>.Instance.ClosePopup(PopupToOpen);
			} 
			// PopupToOpen is not the active one, display it instead
			else {
				SceneSingleton<PopupManager>.Instance.ShowPopup(PopupToOpen);
			}
			return;
		};
	}
}
