/*
 * A purchasable building whose level sets both its price and its population capacity through two
 * configured calculators. Initialize loads the saved model and derives Capacity from its level.
 * Buy charges the current price, raises the level and recomputes Capacity. Each change is
 * announced through events that views subscribe to. Level reads the loaded model, so Initialize
 * must run before price, level or capacity is used.
 */
using System;
using UnityEngine;

public class House : GameBehavior, ISaveable<HouseModel>, IBuyable
{
    public event System.Action onPopulationChanged;

    public event System.Action onCapacityReached;

    public event System.Action onCapacityChanged;

    public event System.Action onInitialized;

    public event System.Action onPriceChanged;

    public event System.Action onBuyableChanged;

    public ResourceType ResourceType;

    [SerializeField]
    private IncreaseCalculator priceCalculator;

    [SerializeField]
    private IncreaseCalculator capacityCalculator;

    public HouseModel model
    {
        get { return _model; }
    }

    public bool isChangeResistant
    {
        get { return false; }
    }

    public uint Level
    {
        get
        {
            return _model.level;
        }
        private set
        {
            _model.level = value;
        }
    }

    private double _population;

    public double Population
    {
        get { return _population; }
        private set
        {
            _population = value;
            onPopulationChanged?.Invoke();
        }
    }

    public double Capacity { get; private set; }

    public void Initialize()
    {
        _model = SaveHelper.Load<HouseModel>(this);
        // Capacity is not saved in the model; it is recomputed from the level here and again after
        // each purchase.
        Capacity = capacityCalculator.Calculate(_model.level);
        onPriceChanged?.Invoke();
        onPopulationChanged?.Invoke();
        onInitialized?.Invoke();
    }

    public Resource GetPrice()
    {
        return new Resource(ResourceType, priceCalculator.Calculate(Level));
    }

    public void Buy()
    {
        // The price is read before Level is raised, so the player pays the amount GetPrice showed
        // for the current level, not the next one.
        Resource price = GetPrice();

        this.Level++;
        Singleton<PlayerInventory>.Instance.SubtractResource(price);

        Capacity = capacityCalculator.Calculate(Level);

        onPriceChanged?.Invoke();
        onCapacityChanged?.Invoke();
        onPopulationChanged?.Invoke();
    }

    public bool HasSpace(double population)
    {
        return true;
    }

    public double GetFreeSpace()
    {
        return Capacity - Population;
    }

    public void AddPopulation(double amount)
    {
    }

    private HouseModel _model;

    public string GetSaveFileName()
    {
        return "House" + gameObject.name;
    }

    public ResourceType GetResourceType()
    {
        return ResourceType;
    }

    public bool IsBuyable()
    {
        return true;
    }
}
