using UnityEngine;

/// <summary>
/// Creates the boosts of its configuration, e.g. after a rewarded ad, and shows them on its view.
/// </summary>
public class BoostController : GameBehavior
{
	[SerializeField] private BoostConfiguration BoostConfiguration = default;
	[SerializeField] private BoostView BoostView = default;

	private BoostCollection boostCollection;

	private void Awake()
	{
		AssertNotNull(BoostConfiguration);
		boostCollection = new BoostCollection(BoostConfiguration, BoostView);
	}

	public void CreateBoost()
	{
		boostCollection.CreateBoost();
	}
}
