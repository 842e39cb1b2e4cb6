/*
 * Displays one item slot: the equipped item's icon, large or small as chosen at setup, a locked
 * sprite while the slot is locked, and a button that opens a slot bubble. Initialize subscribes to
 * the slot's add/remove and lock changes. Unsubscribe undoes those subscriptions for a view that
 * is dropped or reused.
 */
using UnityEngine;

public class ItemSlotView : GameBehavior {
	[SerializeField] SpriteRenderer ItemSprite;
	[SerializeField] Sprite LockedSprite;
	[SerializeField] SpriteButton OpenMenuButton;
	[SerializeField] ItemSlotBubble itemSlotBubblePrefab;

	ItemSlot itemSlot;
	bool useLargeIcons;

	public void Initialize(ItemSlot itemSlot, bool useLargeIcons) {
		this.itemSlot = itemSlot;
		this.useLargeIcons = useLargeIcons;
		Subscribe();
		UpdateLocked(itemSlot.isLocked);
		OpenMenuButton.SetSprites(null, null, null, LockedSprite);
		UpdateItemSprite();
	}

	void Subscribe() {
		itemSlot.onAddRemove += UpdateItemSprite;
		itemSlot.isLocked.onChange += UpdateLocked;
		OpenMenuButton.onTrigger += ShowDetailView;
	}

	public void Unsubscribe() {
		itemSlot.onAddRemove -= UpdateItemSprite;
		itemSlot.isLocked.onChange -= UpdateLocked;
		OpenMenuButton.onTrigger -= ShowDetailView;
	}

	void UpdateItemSprite() {
		// Locked takes precedence over any equipped item, and an unlocked empty slot shows no
		// sprite.
		if (itemSlot.isLocked) {
			ItemSprite.sprite = LockedSprite;
		} else {
			ItemSprite.sprite = itemSlot.equipedItem == null ? null : (useLargeIcons ? itemSlot.equipedItem.Icon : itemSlot.equipedItem.SmallIcon);
		}
	}

	void ShowDetailView() {
		if (!itemSlot.isLocked) {
			// The bubble is parented under this view and aligned with it; nothing opens while the
			// slot is locked.
			var bubble = Instantiate(itemSlotBubblePrefab, transform);
			bubble.Initialize(itemSlot, this.transform);
		}
	}

	void UpdateLocked(bool locked) {
		OpenMenuButton.Locked = locked;
		UpdateItemSprite();
	}
}
