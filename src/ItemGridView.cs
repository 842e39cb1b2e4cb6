using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// Shows a View of all items the player has in inventory (if items are added to the inventory they automatically appear in this view)
// For opening a new window with information or selecting an item an onItemSelected event is send
public class ItemGridView : GameBehavior
{
    [SerializeField]
    private GridLayoutGroup Container;
    [SerializeField]
    private ItemViewInventory ItemViewPrefab;

    private Dictionary<Item, ItemViewInventory> itemViews = new Dictionary<Item, ItemViewInventory>();

    // returns item and transform to align window with
    public event Action<Item, Transform> onItemSelected;

    public event Action onItemAddRemove;

    public bool IsEmpty()
    {
        return itemViews.Count == 0;
    }

    void Awake()
    {
        Subscribe();

        // Initialization waits for the GameMaster, since inventory counts are only valid after
        // loading.
        if (!SceneSingleton<GameMaster>.Instance.isInitialized)
        {
            // The handler runs on any change of the flag, including a change back to false.
            SceneSingleton<GameMaster>.Instance.isInitialized.onChange += (bool initialized) =>
            {
                Initialize();
            };
        }
        else
        {
            Initialize();
        }
    }

    void Initialize()
    {
        var items = SceneSingleton<ItemProvider>.Instance.GetAllItems();
        foreach (var item in items)
        {
            var count = Singleton<ItemInventory>.Instance.GetNumberOfItems(item);
            // Only owned items get a view; the existing-key check avoids duplicates if loading
            // already created some.
            if (count > 0)
                OnItemAddRemove(item, count);
        }
    }

    void Subscribe()
    {
        Singleton<ItemInventory>.Instance.onItemAddRemove += OnItemAddRemove;
    }

    void OnDestroy()
    {
        // Unsubscribing stops the inventory from calling into a destroyed view.
        Singleton<ItemInventory>.Instance.onItemAddRemove -= OnItemAddRemove;
    }

    // adds a view for a new item or removes it when none are left
    private void OnItemAddRemove(Item item, int numberOfItems)
    {
        // A view is created only for unseen items; changed nonzero counts for existing items do
        // not update the view here.
        if (!itemViews.ContainsKey(item))
        {
            ItemViewInventory itemView = Instantiate(ItemViewPrefab, Container.transform);
            itemViews[item] = itemView;
            itemView.Initialize(item, numberOfItems);
            itemView.onItemClicked += OnItemClicked;
        }
        else if (numberOfItems == 0)
        {
            Destroy(itemViews[item].gameObject);
            itemViews.Remove(item);
        }
        onItemAddRemove?.Invoke();
    }

    // call parent event onItemSelected for information and selection purposes
    private void OnItemClicked(Item item, ItemViewInventory itemView)
    {
        onItemSelected?.Invoke(item, itemView.transform);
    }
}
