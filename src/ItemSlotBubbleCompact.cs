/*
 * Compact slot bubble with a single button that either equips or removes an item, labelled to
 * match whether the slot is empty.
 */
using UnityEngine;

public class ItemSlotBubbleCompact : ItemSlotBubble {
	public override void Initialize(ItemSlot itemSlot, Transform itemToAlignWith) {
		base.Initialize(itemSlot, itemToAlignWith);
		if (itemSlot.equipedItem == null) {
			EquipButton.GetComponentInChildren<TMPro.TextMeshPro>().text = "Equip";
		} else {
			EquipButton.GetComponentInChildren<TMPro.TextMeshPro>().text = "Unequip";
		}
		EquipButton.onTrigger += OnEquipButtonTriggered;
	}

	void OnEquipButtonTriggered() {
		// An empty slot opens the inventory popup and equips whatever item it hands back; in both
		// branches the bubble destroys itself after acting.
		if (itemSlot.equipedItem == null) {
			PopupItemInventory selectItemPopup = SceneSingleton<PopupManager>.Instance.ShowPopup<PopupItemInventory>();
			selectItemPopup.SelectItem((Item selectedItem) => {
				itemSlot.SetItem(selectedItem);
			});
		} else {
			itemSlot.RemoveItem();
		}
		Destroy(gameObject);
	}
}
