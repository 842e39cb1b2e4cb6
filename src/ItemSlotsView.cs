/*
 * Sets up a fixed array of slot views, pairing view i with slot i, and forwards Unsubscribe to
 * each view.
 */
using UnityEngine;

public class ItemSlotsView : GameBehavior {
	[SerializeField] ItemSlotView[] itemSlotViews;

	ItemSlots itemSlots;

	public void Initialize(ItemSlots itemSlots, bool useLargeIcons) {
		this.itemSlots = itemSlots;
		// The loop runs over the views, not the slots, so the slot collection must have at least
		// as many entries as there are views.
		for (int i = 0; i < itemSlotViews.Length; i++) {
			ItemSlot itemSlot = itemSlots[i];
			itemSlotViews[i].Initialize(itemSlot, useLargeIcons);
		}
	}

	public void Unsubscribe() {
		foreach (var itemSlotView in itemSlotViews) {
			itemSlotView.Unsubscribe();
		}
	}
}
