using UnityEngine;
using TMPro;

public class PriceView : GameBehavior {
	// PURPOSE: To show the player how much of each resource is required to buy an item

	public SpriteRenderer ResourceIcon;
	[SerializeField] private TextMeshPro PriceLabel;

	private IBuyable buyable;

	/// <summary>
	/// The icon is chosen once from the resource type. The label is filled immediately and again on
	/// every price change.
	/// </summary>
	public void Initialize(IBuyable buyable) {
		// PURPOSE: set components and event handling as a buyable
		this.buyable = buyable;

		Sprite icon = SceneSingleton<ViewHelper>.Instance.GetResourceIcon(buyable.GetResourceType());
		ResourceIcon.sprite = icon;

		buyable.onPriceChanged += EventWrapper.MakeSilencable(OnPriceChanged);
		OnPriceChanged();
	}

	private void Awake() {
		AssertNotNull(ResourceIcon);
		AssertNotNull(PriceLabel);
	}

	private void OnPriceChanged() {
		PriceLabel.text = buyable.GetPrice().ToString();
	}

	/// <summary>
	/// Hides by making both parts transparent, so the objects stay active and keep their layout.
	/// </summary>
	public void HideLabelAndIcon() {
		PriceLabel.alpha = .0f;
		ResourceIcon.color = Color.clear;
	}
}
