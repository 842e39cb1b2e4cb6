/*
 * Shows a house's population against its capacity in an animated panel that hides itself after a
 * timeout. Awake hands the house to the buy button once the house initializes, creates a
 * five-second hide timer that Update advances, and subscribes to population changes, capacity
 * changes and the show button. The house must be found before Subscribe runs. Showing the panel
 * restarts the timer. At 90 percent occupancy the panel is shown and the timer is stopped, so the
 * panel stays open.
 */
using UnityEngine;
using TMPro;

public class HouseCapacityView : GameBehavior
{
	[SerializeField]
	private TextMeshPro CapacityLabel;

	[SerializeField]
	private FillBar FillBar;

	[SerializeField]
	private BuyButton BuyButton;

	[SerializeField]
	private SpriteButton ShowButton;

	[SerializeField]
	private GameObject PanelParent;

	[SerializeField]
	private Animator animator;

	private const float cHouseFillFractionToPermanentlyShow = 0.9f;

	private const float cFadeInOutAnimationDuration = 0.5f;

	private const float cShowCooldown = 5f;

	private House house;

	private bool isShown;

	private Timer hideTimer;

	private void Awake()
	{
		AssertComponents();

		house = this.GetAdjacentComponentAndAssert<House>();
		house.onInitialized += () => this.BuyButton.Initialize(house);

		hideTimer = new Timer(cShowCooldown);
		hideTimer.onCycleComplete += (_) => Hide();

		Subscribe();

		// The panel starts inactive and is only revealed through the animator triggers in Show and
		// Hide.
		PanelParent.SetActive(false);
	}

	private void Update()
	{
		if (hideTimer.IsActive)
			hideTimer.Forward(Time.deltaTime);
	}

	private void AssertComponents()
	{
		AssertNotNull(BuyButton);
		AssertNotNull(CapacityLabel);
		AssertNotNull(FillBar);
	}

	private void Subscribe()
	{
		house.onPopulationChanged += EventWrapper.MakeSilencable(OnHousePopulationChanged);
		house.onCapacityChanged += ActivateTimer;

		ShowButton.onTrigger += Show;
	}

	private void ActivateTimer()
	{
		this.hideTimer.IsActive = true;
		this.hideTimer.CurrentTime = 0;
	}

	private void OnHousePopulationChanged()
	{
		CapacityLabel.text = "Used Coffins: " + StringHelper.DoubleToIdleFormat(house.Population) + " / " + StringHelper.DoubleToIdleFormat(house.Capacity);

		// With Population 45 and Capacity 50 the fraction is 0.9, which reaches the threshold and
		// keeps the panel open. Below it, the panel hides unless a timeout is already running.
		float percent = (float)(house.Population / house.Capacity);
		FillBar.SetFraction(percent);

		// fill bar stays opened when crossing capacity threshold
		if (percent >= cHouseFillFractionToPermanentlyShow)
		{
			Show();
			hideTimer.IsActive = false; // stop timeout
		}
		else if (!hideTimer.IsActive)
			Hide();
	}

	private void Show()
	{
		// The isShown flag stops the "in" trigger from firing again while the panel is visible,
		// but the timer still restarts.
		if (!isShown)
		{
			animator.SetTrigger("in");
			isShown = true;
		}

		ActivateTimer();
	}

	private void Hide()
	{
		if (isShown)
		{
			animator.SetTrigger("out");
			isShown = false;
		}

		this.hideTimer.IsActive = false;
		this.hideTimer.CurrentTime = 0;
	}
}
