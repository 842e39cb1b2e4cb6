/*
 * Item inventory popup with two modes. A tapped item normally gets a detail bubble. After
 * SelectItem, the tapped item goes to a one-shot callback and the popup closes. The merchant
 * prompt is visible only while the grid has no items.
 */
using System;
using TMPro;
using UnityEngine;

public sealed class PopupItemInventory : Popup {
    [SerializeField] private TextMeshPro MerchantPrompt = default;
    [SerializeField] private ItemDetailBubble ItemViewDetailPrefab = default;
    private ItemGridView itemGridView;

    /// <summary>
    /// One-shot: cleared after use and again on hide, so a selection request never outlives the
    /// popup's visibility.
    /// </summary>
    private Action<Item> selectionCallback;
    public override bool allowAutoClose => true;

    void Awake()
    {
        base.Awake();
        itemGridView = GetComponentInChildren<ItemGridView>();
        itemGridView.onItemAddRemove += UpdateMerchantPromptVisibility;
        itemGridView.onItemSelected += OnItemSelected;
        UpdateMerchantPromptVisibility();
    }

    private void UpdateMerchantPromptVisibility()
    {
        MerchantPrompt.enabled = itemGridView.IsEmpty();
    }

    public void SelectItem(Action<Item> callback)
    {
        selectionCallback = callback;
    }

    private void OnItemSelected(Item item, Transform transform)
    {
        if (selectionCallback != null)
        {
            selectionCallback(item);
            selectionCallback = null;
            Close();
        }
        else
        {
            // The bubble is parented to the tapped item's transform; the parameter hides the
            // popup's own transform.
            ItemDetailBubble bubble = Instantiate(ItemViewDetailPrefab, transform);
            bubble.Initialize(item, transform);
        }
    }

    public override void ExecuteHide()
    {
        base.ExecuteHide();
        selectionCallback = null;
    }
}
