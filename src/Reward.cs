/*
 * Base for mission rewards: an icon, a description and the action that grants the reward.
 */
using UnityEngine;

public abstract class Reward : ScriptableObject {
	public abstract Sprite Icon { get; }
	public abstract void GainReward();
	public abstract string GetDescription();
}
