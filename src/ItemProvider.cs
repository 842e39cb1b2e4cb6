/*
 * A scene-wide registry of the configured items, indexed by hash code in Awake so that saved hash
 * codes can be turned back into items. Duplicate hash codes make Add throw, and an unknown code
 * makes the lookup throw.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemProvider : SceneSingleton<ItemProvider>
{
	[SerializeField]
	private Item[] items;

	private Dictionary<int, Item> itemDictionary = new Dictionary<int, Item>();

	void Awake ()
	{
		Assert(items.Length > 0);
		foreach (var item in items)
		{
			itemDictionary.Add(item.GetHashCode(), item);
		}
	}

	public Item GetItemByHashCode(int hashCode)
	{
		return itemDictionary[hashCode];
	}

	public Item[] GetAllItems()
	{
		return this.items;
	}

	public void OnDestroy()
	{
		base.OnDestroy();

		foreach (var item in items)
		{
			item.ClearEvents();
		}
	}
}
