using System;
using System.Collections.Generic;

[Serializable]
public class ItemSlotsModel : SaveableModel
{
	public List<ItemSlot> itemSlots = new List<ItemSlot>();
}
