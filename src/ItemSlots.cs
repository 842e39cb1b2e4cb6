/*
 * A generator's set of item slots, saved under a per-instance prefix, that sums the bonuses of
 * equipped items and decides how many slots are unlocked. The constructor loads the model, tops it
 * up to two slots, and subscribes to each slot and to the seal manager's unlocked-slot count. It
 * computes totals before applying locks, because the number of unlocked slots includes item
 * bonuses. Every equip or unequip recomputes the totals, reapplies the locks, saves and raises
 * onAddRemoveItem.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ItemSlots : ISaveable<ItemSlotsModel>{
	private const int cNumberOfSlotsPerGenerator = 2;

	public ItemSlotsModel model
	{
		get;
		private set;
	}

	public ItemProperties totalProperties
    {
        get;
        private set;
    } = new ItemProperties();

	private string savenamePrefix;
	public System.Action onAddRemoveItem;

	public bool isChangeResistant
	{
		get { return true; }
	}

	public ItemSlots(string savenamePrefix)
	{
		this.savenamePrefix = savenamePrefix;
		this.model = SaveHelper.Load<ItemSlotsModel>(this);

		// initial CreateItemSlots
		if (model.itemSlots.Count < cNumberOfSlotsPerGenerator)
			InitializeSlots();

		foreach (var itemSlot in model.itemSlots)
		{
			itemSlot.onAddRemove += OnItemAddRemove;
		}

		SceneSingleton<SealManager>.Instance.unlockedItemSlots.onChange += UpdateLockedSlots;
		CalculateTotalProperties();
		UpdateLockedSlots(SceneSingleton<SealManager>.Instance.unlockedItemSlots);
	}

	private void InitializeSlots()
	{
		int numberOfSlotsAlreadyUnlocked = 0;
		while (model.itemSlots.Count < cNumberOfSlotsPerGenerator)
		{
			model.itemSlots.Add(new ItemSlot());
			model.itemSlots[numberOfSlotsAlreadyUnlocked].isLocked.Assign(true);
			numberOfSlotsAlreadyUnlocked++;
		}
	}

	private void OnItemAddRemove()
	{
		CalculateTotalProperties();
		UpdateLockedSlots(SceneSingleton<SealManager>.Instance.unlockedItemSlots);
		SaveHelper.Save<ItemSlotsModel>(this);
		// A slot that locks while loading hands back its item before anyone has subscribed.
		onAddRemoveItem?.Invoke();
	}

	private void UpdateLockedSlots(int unlockedSlots)
	{
		// With one slot unlocked by seals and an equipped item that adds one, two slots unlock and
		// every index from 2 up locks. A slot that locks hands back its item, which runs
		// OnItemAddRemove again.
		var slotsToUnlock = unlockedSlots + totalProperties.AdditionalItemSlot;
		for (int i = 0; i < model.itemSlots.Count; i++)
		{
			var locked = i >= slotsToUnlock;
			model.itemSlots[i].isLocked.Assign(locked);
		}
	}

	private void CalculateTotalProperties()
	{
		this.totalProperties = new ItemProperties();
		foreach (var itemSlot in model.itemSlots)
		{
			if (itemSlot.equipedItem != null)
			{
				var properties = itemSlot.equipedItem.Properties;
				// Multipliers of 0 or below count as 1, so a missing bonus cannot zero the
				// product. Additions are clamped so each running total stays at or above 0.
				float productionMultiplicator = properties.ProductionMultiplicator <= 0 ? 1f : properties.ProductionMultiplicator;
				float speedMultiplicator = properties.SpeedMultiplicator <= 0 ? 1f : properties.SpeedMultiplicator;
				totalProperties.ProductionMultiplicator *= productionMultiplicator;
				totalProperties.ProductionAddition = Math.Max(0,totalProperties.ProductionAddition + properties.ProductionAddition);
				totalProperties.SpeedMultiplicator *= speedMultiplicator;
				totalProperties.AdditionalItemSlot = Math.Max(0, totalProperties.AdditionalItemSlot + properties.AdditionalItemSlot);
			}
		}
	}

	public string GetSaveFileName()
	{
		return savenamePrefix + "ItemSlots";
	}

	public ItemSlot this[int key]
	{
		get
		{
			return model.itemSlots[key];
		}
		set
		{
			model.itemSlots[key] = value;
		}
	}
}
