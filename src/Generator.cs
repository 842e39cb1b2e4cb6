using System;
using UnityEngine;

/// <summary>
/// A generator on a panel: unlocked for its unlock price, it makes its resource, or producers of
/// another generator, once every production cycle for each producer bought.
/// </summary>
public class Generator : GameBehavior, IBuyable, ISaveable<GeneratorModel>
{
	public string Name;
	public string FlavorText;
	public Sprite iconSmall;
	public Sprite iconLarge;
	public ResourceType ResourceToProduce;
	/// <summary>
	/// Set when this generator creates producers of another generator instead of a resource.
	/// </summary>
	public Generator GeneratorToProduce;
	public double baseProduction = 1;
	public GeneratorLevel generatorLevel;

	[SerializeField] private bool StartUnlocked = default;
	[SerializeField] private Resource UnlockPrice = default;
	[SerializeField] private Resource BasePrice = default;
	[SerializeField] private IncreaseCalculator PriceCalculator = default;

	public event Action onInitialized;
	public event Action onBuy;
	public event Action onUnlock;
	public event Action onLevelChanged;
	public event Action onAddRemoveProducers;
	public event Action onPriceChanged;
	public event Action onBuyableChanged;

	private GeneratorModel _model = new GeneratorModel();

	/// <summary>
	/// Null except during FastForward, when production is collected here instead of the inventory.
	/// </summary>
	private Resource fastForwardProduction;

	public GeneratorModel model
	{
		get
		{
			_model.productionTime = productionTimer.CurrentTime;
			return _model;
		}
	}

	public bool isChangeResistant => false;

	public Timer productionTimer { get; private set; }

	public ItemSlots itemSlots { get; private set; }

	public double totalProducers => _model.totalProducers;

	public bool isLocked => !_model.isUnlocked;

	public int currentLevel
	{
		get { return _model.currentLevel; }
		set
		{
			_model.currentLevel = value;
			UpdateTickRate();
			onLevelChanged?.Invoke();
		}
	}

	private void Awake()
	{
		productionTimer = new Timer(generatorLevel.baseTickRate);
		productionTimer.onCycleComplete += Produce;
		generatorLevel.Initialize(this);
	}

	public void Initialize()
	{
		_model = SaveHelper.Load(this);
		_model.isUnlocked |= StartUnlocked;
		productionTimer.CurrentTime = _model.productionTime;
		productionTimer.IsActive = !isLocked;
		SceneSingleton<SealManager>.Instance.isInitialized.onInitialize += InitializeItemSlots;
	}

	/// <summary>
	/// The claimed seals unlock item slots, so the slots are made once the seals are loaded.
	/// </summary>
	private void InitializeItemSlots(bool sealsInitialized)
	{
		itemSlots = new ItemSlots(Name);
		itemSlots.onAddRemoveItem += UpdateTickRate;
		UpdateTickRate();
		onInitialized?.Invoke();
	}

	private void Update()
	{
		if (totalProducers > 0)
		{
			productionTimer.Forward(Time.deltaTime);
		}
	}

	private void UpdateTickRate()
	{
		productionTimer.CycleLength = generatorLevel.tickRate;
	}

	private void Produce(double restTime)
	{
		double production = GetProductionRate();
		if (!IsProducingResource())
		{
			GeneratorToProduce.AddProducers(production);
		}
		else if (fastForwardProduction != null)
		{
			fastForwardProduction.Amount += production;
		}
		else
		{
			Singleton<PlayerInventory>.Instance.AddResource(new Resource(ResourceToProduce, production));
		}
	}

	/// <summary>
	/// Runs the production cycles of the given time at once and returns the resource made instead
	/// of adding it; producers of another generator are still added as each cycle completes.
	/// </summary>
	public Resource FastForward(double seconds)
	{
		fastForwardProduction = new Resource(ResourceToProduce, 0);
		if (totalProducers > 0)
		{
			productionTimer.Forward(seconds);
		}
		Resource production = fastForwardProduction;
		fastForwardProduction = null;
		return production;
	}

	public double GetProductionRate()
	{
		ItemProperties properties = itemSlots.totalProperties;
		return totalProducers * (baseProduction + properties.ProductionAddition) * properties.ProductionMultiplicator
			* Singleton<BoostManager>.Instance.GetTotalGlobalBoostMultiplicator();
	}

	public bool IsProducingResource()
	{
		return GeneratorToProduce == null;
	}

	public void AddProducers(double amount)
	{
		_model.totalProducers += amount;
		onAddRemoveProducers?.Invoke();
		onPriceChanged?.Invoke();
	}

	public void RemoveProducers(double amount)
	{
		_model.totalProducers -= amount;
		onAddRemoveProducers?.Invoke();
		onPriceChanged?.Invoke();
	}

	public ResourceType GetResourceType()
	{
		return GetPrice().Type;
	}

	/// <summary>
	/// A locked generator costs its unlock price; after that each producer costs more the more
	/// are owned.
	/// </summary>
	public Resource GetPrice()
	{
		if (isLocked)
		{
			return UnlockPrice;
		}
		return new Resource(BasePrice.Type, PriceCalculator.CalculateOverrideBaseValue(totalProducers, BasePrice.Amount));
	}

	public bool IsBuyable()
	{
		return true;
	}

	/// <summary>
	/// Unlocks a locked generator, otherwise adds a producer. The state changes before the price is
	/// paid, so listeners of the inventory see the next price.
	/// </summary>
	public void Buy()
	{
		Resource price = GetPrice();
		if (isLocked)
		{
			_model.isUnlocked = true;
			productionTimer.IsActive = true;
			Singleton<PlayerInventory>.Instance.SubtractResource(price);
			onUnlock?.Invoke();
			onPriceChanged?.Invoke();
			onBuyableChanged?.Invoke();
			return;
		}

		_model.totalProducers += 1;
		Singleton<PlayerInventory>.Instance.SubtractResource(price);
		onBuy?.Invoke();
		onAddRemoveProducers?.Invoke();
		onPriceChanged?.Invoke();
	}

	public string GetSaveFileName()
	{
		return "Generator" + Name;
	}

	/// <summary>
	/// Generators are the same when their names are, so an asset naming a generator finds its
	/// counterpart in the scene.
	/// </summary>
	public override bool Equals(object other)
	{
		Generator generator = other as Generator;
		return generator != null && Name == generator.Name;
	}

	public override int GetHashCode()
	{
		return Name.GetHashCode();
	}
}
