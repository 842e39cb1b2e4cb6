/*
 * Reward that adds a fixed resource amount to the player's inventory when claimed; its icon and
 * text come from that resource's type and amount.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "RewardResource", menuName = "ScriptConfigurations/Reward/MissionRewardResource", order = 1)]
public class RewardResource : Reward {
	[SerializeField] Resource Reward;

	public override Sprite Icon {
		get {
			return SceneSingleton<ViewHelper>.Instance.GetResourceIcon(Reward.Type);
		}
	}

	public override void GainReward() {
		Singleton<PlayerInventory>.Instance.AddResource(Reward);
	}

	public override string GetDescription() {
		return (StringHelper.ResourceIcon(Reward.Type) + " " + Reward.ToString() + " " + Reward.GetTypeString());
	}
}
