/*
 * Closes the assigned popup whenever the button triggers; Awake asserts the popup is assigned
 * before subscribing.
 */
using UnityEngine;

public class ButtonClosePopup : SpriteButton {
	// PURPOSE: Closes an associated popup.
	#pragma warning disable CS0414
	[Space]
	[SerializeField] private Popup PopupToClose;
	#pragma warning restore CS0414

	protected override void Awake() {
		base.Awake();

		AssertNotNull(PopupToClose);

		onTrigger += () => {
			PopupToClose.Close();
		};
	}
}
