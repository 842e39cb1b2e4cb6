using UnityEngine;

public class BuyButton : GameBehavior {
	// PURPSE: Control display and behavior of an upgrade button
	
	[SerializeField] private SpriteButton Button;
	[SerializeField] private PriceView PriceView;

	private IBuyable buyable;

	public bool Enabled {
		get {
			return Button.Enabled;
		}
		set {
			Button.Enabled = value;
		}
	}

	public bool Locked {
		get {
			return Button.Locked;
		}
		set {
			Button.Locked = value;
		}
	}

	/// <summary>
	/// Call this once per button. Each call adds another Buy handler to the button, so one press
	/// would call Buy once for every call made.
	/// </summary>
	public void Initialize(IBuyable buyable) {
		this.buyable = buyable;
		PriceView.Initialize(buyable);

		// if button pressed, make this upgrade
		Button.onTrigger += Buy;
		// if inventory changes check if we can affort and if its buyable
		Singleton<PlayerInventory>.Instance.onInventoryChanged += EventWrapper.MakeSilencable(UpdateInteractable);
		buyable.onBuyableChanged += EventWrapper.MakeSilencable(UpdateInteractable);
	}

	public void HideLabelAndIcon() {
		PriceView.HideLabelAndIcon();
	}

	void Buy() {
		// buy process is handled by the parent through the IBuyable interface
		buyable.Buy();
	}

	/// <summary>
	/// The button is enabled only when the player can pay the current price and the buyable reports
	/// its own conditions as met. This runs on every inventory or buyable change.
	/// </summary>
	void UpdateInteractable() {
		bool activate = Singleton<PlayerInventory>.Instance.CanAfford (buyable.GetPrice()) && buyable.IsBuyable();
		Button.Enabled = activate;
	}
}
