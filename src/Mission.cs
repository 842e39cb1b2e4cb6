/*
 * Mission asset that pairs a Requirement with a Reward; its text, icons, progress and completion
 * all come from the requirement. Initialize must run before Start and before the hash is first
 * requested, since the description can depend on objects the requirement finds during Initialize.
 * GainReward grants the reward, marks it claimed and notifies listeners. It then calls End, which
 * clears those listeners and stops the requirement's tracking.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Mission", menuName = "ScriptConfigurations/Missions/Mission", order = 1)]
public class Mission : ScriptableObject {
	[SerializeField] protected Requirement Requirement;
	[SerializeField] protected Reward Reward;

	[field: NonSerialized] public event Action onRewardClaimed;

	[NonSerialized] public bool rewardClaimed = false;

	[System.NonSerialized] int hashCode;

	public string Description { get { return Requirement.GetDescription(); } }
	public Sprite IconSmall { get { return Requirement.GetIconSmall(); } }
	public Sprite IconLarge { get { return Requirement.GetIconLarge(); } }
	public Sprite RewardIcon { get { return Reward.Icon; } }
	public string RewardText { get { return Reward.GetDescription(); } }
	public float Progress { get { return Requirement.progress; } }

	public Observable<bool> isCompleted { get { return Requirement.isCompleted; } }
	public Observable<float> progress { get { return Requirement.progress; } }

	public void Initialize() {
		AssertComponents();
		Requirement.Initialize();
	}

	void AssertComponents() {
	}

	public void GainReward() {
		Reward.GainReward();
		rewardClaimed = true;
		if (onRewardClaimed != null) { onRewardClaimed(); }
		End();
	}

	public void Start() {
		Requirement.Start();
	}

	public void End() {
		onRewardClaimed = null;
		Requirement.End();
	}

    public override int GetHashCode() {
        // Zero marks "not yet computed", so the hash is computed once and cached; later changes to
        // Description don't alter it.
        if (hashCode == 0) {
            CalculateHashCode();
        }

        return hashCode;
    }

    /// <summary>
    /// The hash depends only on Description, so two missions with the same description collide, and
    /// changing the text changes the mission's key in saved states. A zero result is moved to 1 to
    /// keep the cache marker free.
    /// </summary>
    private void CalculateHashCode() {
        hashCode = 890389916;
        hashCode = hashCode * 1521134295 + StringHelper.GetStableHashCode(Description);
        if (hashCode == 0) {
            hashCode = 1;
        }
    }
}
