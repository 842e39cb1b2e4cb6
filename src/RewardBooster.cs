/*
 * Reward that creates a boost from a configured BoostConfiguration. A boost collection is built
 * from that configuration when the asset is enabled, and each claim asks it to create one boost.
 * The description shows blood and influence production with the multiplier and the duration in
 * hours and minutes.
 */
using UnityEngine;


[CreateAssetMenu(fileName = "RewardBooster", menuName = "ScriptConfigurations/Reward/MissionRewardBooster", order = 1)]
public class RewardBooster : Reward {
	[SerializeField] Sprite BoosterIcon;
	[SerializeField] BoostConfiguration BoostConfiguration;

	BoostCollection boostCollection;

	public override Sprite Icon { get { return BoosterIcon; } }

	private void OnEnable() {
		this.boostCollection = new BoostCollection(BoostConfiguration, null);
	}

	public override void GainReward() {
		boostCollection.CreateBoost();
	}

	public override string GetDescription() {
		return (StringHelper.ResourceIcon(ResourceType.BLOOD) + " "
		 + StringHelper.ResourceIcon(ResourceType.INFLUENCE) + " Production x " + BoostConfiguration.multiplicator
		 + " for " + BoostConfiguration.hours + "h " + BoostConfiguration.minutes + "m"
		 );
	}
}
