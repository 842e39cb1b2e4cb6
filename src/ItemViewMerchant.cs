/*
 * Merchant listing for one item: its name, description, property text, icon and owned count, plus
 * a buy button set up for the same item. The owned count is read once at setup and then kept
 * current from the inventory's add/remove events. The view stops listening to those events in
 * OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemViewMerchant : GameBehavior {
	[SerializeField] BuyButtonUI BuyButton;

	[SerializeField] Image Icon;
	[SerializeField] Sprite BoughtButtonSprite;
	[SerializeField] TMPro.TextMeshProUGUI TitleLabel;
	[SerializeField] TMPro.TextMeshProUGUI DescriptionLabel;
	[SerializeField] TMPro.TextMeshProUGUI PropertyLabel;
	[SerializeField] TMPro.TextMeshProUGUI InventoryLabel;

	Item item;

	public void Initialize(Item item) {
		this.item = item;
		TitleLabel.text = item.Name;
		DescriptionLabel.text = item.Description;

		PropertyLabel.text = item.GetPropertyDescription();
		Icon.sprite = item.Icon;
		InventoryLabel.text = Singleton<ItemInventory>.Instance.GetNumberOfItems(item).ToString();
		Singleton<ItemInventory>.Instance.onItemAddRemove += OnInventoryItemAddRemove;
		this.BuyButton.Initialize(item);
	}

	void OnDestroy() {
		Singleton<ItemInventory>.Instance.onItemAddRemove -= OnInventoryItemAddRemove;
	}

	void OnInventoryItemAddRemove(Item item, int numberOfItems) {
		// Events for other items are ignored; a matching event overwrites the label with the new
		// total.
		if (this.item == item) {
			InventoryLabel.text = numberOfItems.ToString();
		}
	}
}
