using System;
using UnityEngine;

/// <summary>
/// A generator's speed-up: buying it raises the generator's level, and each level shortens the
/// production cycle from the base tick rate.
/// </summary>
[Serializable]
public class GeneratorLevel : IBuyable
{
	public float baseTickRate = 1f;

	[SerializeField] private IncreaseCalculator TickRateCalculator = default;
	[SerializeField] private Resource BasePrice = default;
	[SerializeField] private IncreaseCalculator PriceCalculator = default;

	[field: NonSerialized] public event Action onPriceChanged;
	[field: NonSerialized] public event Action onBuyableChanged;

	[NonSerialized] private Generator generator;

	/// <summary>
	/// The cycle length: the base tick rate lowered by the level, divided by the items' speed.
	/// </summary>
	public float tickRate
	{
		get
		{
			float levelTickRate = (float)TickRateCalculator.CalculateOverrideBaseValue(generator.currentLevel, baseTickRate);
			return levelTickRate / generator.itemSlots.totalProperties.SpeedMultiplicator;
		}
	}

	public void Initialize(Generator generator)
	{
		this.generator = generator;
		generator.onUnlock += () => onBuyableChanged?.Invoke();
		generator.onLevelChanged += () => onPriceChanged?.Invoke();
	}

	public ResourceType GetResourceType()
	{
		return BasePrice.Type;
	}

	public Resource GetPrice()
	{
		return new Resource(BasePrice.Type, PriceCalculator.CalculateOverrideBaseValue(generator.currentLevel, BasePrice.Amount));
	}

	/// <summary>
	/// A locked generator cannot be sped up.
	/// </summary>
	public bool IsBuyable()
	{
		return !generator.isLocked;
	}

	/// <summary>
	/// The level rises before the price is paid, so listeners of the inventory see the next price.
	/// </summary>
	public void Buy()
	{
		Resource price = GetPrice();
		generator.currentLevel++;
		Singleton<PlayerInventory>.Instance.SubtractResource(price);
	}
}
