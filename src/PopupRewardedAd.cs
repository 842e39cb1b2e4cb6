using UnityEngine;

public sealed class PopupRewardedAd : Popup {
	// PURPOSE: Offer player rewarded ad to create a temporary boost by clicking a button
	
    [SerializeField] private BoostController BoostController;
    [SerializeField] private SpriteButton WatchAdButton;

    public override bool allowAutoClose {
		get { return true; }
	}

    private void Awake() {
        base.Awake();
        GameBehavior.AssertNotNull(BoostController);
        GameBehavior.AssertNotNull(WatchAdButton);
        // The boost is created only in the callback handed to the ad popup, not on the click
        // itself.
        WatchAdButton.onTrigger += () => {
            SceneSingleton<PopupManager>.Instance.ShowPopup<PopupAdvertisment>(
                () => { this.BoostController.CreateBoost(); });
        };
    }
}
