/*
 * Base for bubbles tied to an item slot. It keeps the slot for subclasses and shows the slot's
 * equipped item, or the empty-slot text.
 */
using UnityEngine;

public abstract class ItemSlotBubble : ItemDetailBubble
{
    [SerializeField]
    protected SpriteButton EquipButton;

    protected ItemSlot itemSlot;
    
    public virtual void Initialize(ItemSlot itemSlot, Transform itemToAlignWith)
    {
        this.itemSlot = itemSlot;
        Initialize(itemSlot.equipedItem, itemToAlignWith);
        UpdateItemSlot(itemSlot.equipedItem);
    }
}
