using TMPro;
using UnityEngine;

/// <summary>
/// Shows the generator beside it: its name, producers and production, the cycle's progress, its
/// buy and speed-up buttons, its item slots and a button that opens its character sheet.
/// </summary>
public class GeneratorView : GameBehavior
{
	[SerializeField] private TextMeshPro NameLabel = default;
	[SerializeField] private TextMeshPro ProducersLabel = default;
	[SerializeField] private TextMeshPro ProductionLabel = default;
	[SerializeField] private FillBar ProgressBar = default;
	[SerializeField] private BuyButton BuyButton = default;
	[SerializeField] private BuyButton SpeedUpButton = default;
	/// <summary>
	/// The buy button's sprite button, whose frame shows the generator's borders.
	/// </summary>
	[SerializeField] private SpriteButton FrameButton = default;
	[SerializeField] private SpriteButton CharacterSheetButton = default;
	[SerializeField] private ItemSlotsView ItemSlotsView = default;
	[SerializeField] private GeneratorBorders Borders = default;

	private Generator generator;

	private void Awake()
	{
		AssertNotNull(ProgressBar);
		AssertNotNull(BuyButton);
		AssertNotNull(SpeedUpButton);

		generator = GetAdjacentComponentAndAssert<Generator>();
		generator.onInitialized += Initialize;
		CharacterSheetButton.onTrigger += () => SceneSingleton<PopupManager>.Instance.ShowPopup<PopupCharacterSheet>().Initialize(generator);
	}

	private void Initialize()
	{
		NameLabel.text = generator.Name;
		BuyButton.Initialize(generator);
		SpeedUpButton.Initialize(generator.generatorLevel);
		ItemSlotsView.Initialize(generator.itemSlots, false);

		generator.onAddRemoveProducers += EventWrapper.MakeSilencable(UpdateView);
		generator.onUnlock += EventWrapper.MakeSilencable(UpdateView);
		generator.itemSlots.onAddRemoveItem += EventWrapper.MakeSilencable(UpdateView);
		Singleton<BoostManager>.Instance.onBoostsChanged += EventWrapper.MakeSilencable(UpdateView);
		UpdateView();
	}

	private void Update()
	{
		ProgressBar.SetFraction(generator.productionTimer.GetFraction());
	}

	private void UpdateView()
	{
		ProducersLabel.text = StringHelper.DoubleToIdleFormat(generator.totalProducers);
		string product = generator.IsProducingResource() ? new Resource(generator.ResourceToProduce, 0).GetTypeString() : generator.GeneratorToProduce.Name;
		ProductionLabel.text = StringHelper.DoubleToIdleFormat(generator.GetProductionRate()) + " " + product;
		FrameButton.SetSprites(generator.isLocked ? Borders.inactive : Borders.active, Borders.pressed, null, null);
	}
}
