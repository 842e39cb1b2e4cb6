/*
 * One inventory grid cell showing an item's icon and an "x<count>" label that updates when the
 * inventory reports a change for this item.
 */
using System;
using UnityEngine;

public class ItemViewInventory : GameBehavior {
	[SerializeField] SpriteRenderer ItemSprite;
	[SerializeField] TMPro.TextMeshPro NumberOfItemsLabel;
	[SerializeField] SpriteButton OpenDetailButton;
	Item item;

	public Action<Item, ItemViewInventory> onItemClicked;

	public void Initialize(Item item, int numberOfItems) {
		this.item = item;
		ItemSprite.sprite = item.Icon;
		SetNumberOfItems(numberOfItems);
		// The inventory subscription is removed in OnDestroy. The click handler calls
		// onItemClicked without a null check, so it must be set before the button is pressed.
		Singleton<ItemInventory>.Instance.onItemAddRemove += OnItemAddRemove;
		OpenDetailButton.onTrigger += () => onItemClicked(item, this);
	}

	void OnDestroy() {
		Singleton<ItemInventory>.Instance.onItemAddRemove -= OnItemAddRemove;
	}

	/// <summary>
	/// Inventory events carry every item, and only a matching one updates this cell; for example a
	/// change to 3 shows "x3".
	/// </summary>
	void OnItemAddRemove(Item item, int numberOfItems) {
		if (this.item == item) {
			SetNumberOfItems(numberOfItems);
		}
	}

	void SetNumberOfItems(int numberOfItems) {
		NumberOfItemsLabel.text = "x" + numberOfItems;
	}
}
