using UnityEngine;
using TMPro;

public sealed class PopupOptions : Popup {
	// PURPOSE : Handles the Options Popup. Option popup manages the general options the player can change, for nowMusic and Privacy policy.

	[SerializeField] private SpriteButton MusicToggleButton;
	[SerializeField] private SpriteButton PrivacyButton;
	[SerializeField] private TextMeshPro MusicLabel;
	

	/// <summary>
	/// Returning true lets the popup system close this popup by itself, whatever any player setting
	/// says.
	/// </summary>
	public override bool allowAutoClose {
		// always auto close, no matter what the player wants.
		get { return true; }
	}

	private void Awake() {
		// PURPOSE: ensure components from Inspector are not null; Subscribe to event
		base.Awake();
		AssertComponents();
		MusicToggleButton.onTrigger += OnMusicToggleButtonClick;
		PrivacyButton.onTrigger += OnPrivacyButtonClick;
		Subscribe ();
	}

	private void Subscribe() {
		// PURPOSE: subscribe to event that fires when music option changes to change label accordingly
		GameOptions options = SceneSingleton<GameOptions>.Instance;
		options.onMusicEnabledChanged += OnMusicEnabledChanged;
	}
		
	private void AssertComponents() {
		// PURPOSE: verify componentes from Inspector window are not null
		AssertNotNull(MusicToggleButton);
		AssertNotNull(MusicLabel);
		AssertNotNull(PrivacyButton);
	}
		
	/// <summary>
	/// This only flips the stored option. The label changes in OnMusicEnabledChanged once
	/// GameOptions raises its event.
	/// </summary>
	public void OnMusicToggleButtonClick() {
		// PURPOSE: Music Toggle Button was clicked, set option; label updated through event subscription.
		GameOptions options = SceneSingleton<GameOptions>.Instance;
		options.MusicEnabled = !options.MusicEnabled;
	}

	public void OnPrivacyButtonClick() {
	// PURPOSE: Privacy Button was clicked, open URL to go to Privacy Policy page
		Application.OpenURL("http://game-privacy.example/privacy-policy");
	}

	/// <summary>
	/// The label names the action the next click will perform, so when music is enabled it reads
	/// "Disable Music".
	/// </summary>
	private void OnMusicEnabledChanged(bool enabled) {
		// PURPOSE: Update Music label based on new setting.
		MusicLabel.text = enabled ? "Disable Music" : "Enable Music";
	}

}
