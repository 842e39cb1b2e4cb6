/*
 * Large slot bubble that equips an item picked from an item grid and offers an Unequip button,
 * enabled only while the slot holds an item. A merchant prompt is shown whenever the grid has no
 * items, and this is rechecked each time the grid's item set changes.
 */
using UnityEngine;

public class ItemSlotBubbleLarge : ItemSlotBubble {
	[SerializeField] ItemGridView ItemGrid;
	[SerializeField] TMPro.TextMeshPro MerchantPrompt;

	public override void Initialize(ItemSlot itemSlot, Transform itemToAlignWith) {
		base.Initialize(itemSlot, itemToAlignWith);
		EquipButton.Enabled = itemSlot.equipedItem != null;
		EquipButton.GetComponentInChildren<TMPro.TextMeshPro>().text = "Unequip";
		EquipButton.onTrigger += OnEquipButtonTriggered;
		ItemGrid.onItemSelected += OnGridItemSelected;
		ItemGrid.onItemAddRemove += UpdateMerchantPromptVisibility;
		UpdateMerchantPromptVisibility();
	}

	void UpdateMerchantPromptVisibility() {
		MerchantPrompt.enabled = ItemGrid.IsEmpty();
	}

	void OnEquipButtonTriggered() {
		Assert(itemSlot.equipedItem != null);
		itemSlot.RemoveItem();
		UpdateItemSlot(null);
		EquipButton.Enabled = false;
	}

	void OnGridItemSelected(Item item, Transform transform) {
		// Selecting a grid item equips it at once and refreshes the bubble's slot display through
		// UpdateItemSlot.
		itemSlot.SetItem(item);
		UpdateItemSlot(item);
		EquipButton.Enabled = itemSlot.equipedItem != null;
	}
}
