/*
 * A serializable equipment slot that stores its item as a hash code plus a flag and resolves it
 * through ItemProvider when read. Equipping takes the item out of the inventory and unequipping
 * puts it back, each firing onAddRemove. Locking a slot that holds an item returns that item to
 * the inventory.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ItemSlot
{
	[SerializeField]
	private int equipedItemHash = 0;

	[SerializeField]
	private bool hasItemEquiped = false;

	[NonSerialized]
	public System.Action onAddRemove;
	
	[NonSerialized]
	public System.Action onLockedChanged;

	[SerializeField]
	public Observable<bool> isLocked = new Observable<bool>();

	public Item equipedItem
	{
		get
		{
			return hasItemEquiped ? SceneSingleton<ItemProvider>.Instance.GetItemByHashCode(equipedItemHash) : null;
		}
		private set
		{
			hasItemEquiped = value != null;
			if(value)
				equipedItemHash = value.GetHashCode();
		}
	}

	public ItemSlot()
	{
		isLocked.onChange += (bool locked) =>
		{
			if (locked && hasItemEquiped)
				RemoveItem();
		};
	}

	public bool SetItem(Item item)
	{
		if(isLocked.value)
			return false;

		// An item already in the slot goes back to the inventory first, so swapping items does not
		// lose one.
		if(hasItemEquiped)
			RemoveItem();

		Singleton<ItemInventory>.Instance.RemoveItem(item);
		this.equipedItemHash = item.GetHashCode();
		hasItemEquiped = true;
		onAddRemove();
		return true;
	}

	public void RemoveItem()
	{
		Debug.Assert(hasItemEquiped);
		Singleton<ItemInventory>.Instance.AddItem(equipedItem);
		this.equipedItemHash = 0;
		hasItemEquiped = false;
		onAddRemove();
	}
}
