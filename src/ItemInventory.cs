/*
 * Keeps persistent counts of owned items, keyed by each item's hash code. AddItem and RemoveItem
 * update a count, pass the new count to onItemAddRemove and save at once. LoadAndInitialize
 * replays every saved entry through the same callback. The callback is invoked without a null
 * check, so a listener must be attached before any of these calls.
 */
using System;

public class ItemInventory : Singleton<ItemInventory>, ISaveable<ItemInventoryModel>
{
    public ItemInventoryModel model
    {
        get;
        private set;
    }

    public void LoadAndInitialize()
    {
        model = SaveHelper.Load<ItemInventoryModel>(this);
        foreach (var item in model.items)
        {
            var hashCode = item.Key;
            var amount = item.Value;
            var gameItem = SceneSingleton<ItemProvider>.Instance.GetItemByHashCode(hashCode);
            onItemAddRemove(gameItem, amount);
        }
    }

    public bool isChangeResistant
    {
        get { return true; }
    }

    public int GetNumberOfItems(Item item)
    {
        int key = item.GetHashCode();
        if (!model.items.ContainsKey(key)) return 0;
        return model.items[key];
    }

    public void AddItem(Item item)
    {
        int key = item.GetHashCode();
        if (!model.items.ContainsKey(key))
            model.items.Add(key, 0);
        model.items[key]++;
        onItemAddRemove(item, model.items[item.GetHashCode()]);
        SaveHelper.Save<ItemInventoryModel>(this);
    }

    public void RemoveItem(Item item)
    {
        int key = item.GetHashCode();
        GameBehavior.Assert(model.items.ContainsKey(key));
        GameBehavior.Assert(model.items[key] >= 1);

        model.items[key]--;
        // Listeners receive a count of 0 before the entry is deleted, which lets a view drop that
        // item. Once the key is gone, GetNumberOfItems returns 0.
        onItemAddRemove(item, model.items[item.GetHashCode()]);
        if (model.items[key] == 0)
            model.items.Remove(key);
        SaveHelper.Save<ItemInventoryModel>(this);
    }

    public System.Action<Item, int> onItemAddRemove;

    public string GetSaveFileName()
    {
        return "ItemInventory";
    }
}
