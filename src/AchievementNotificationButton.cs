/*
 * Keeps a mission button's animation and sprites in step with the mission state held by
 * MissionManager. Awake hooks the button to mission completion, to reward claims and to the
 * manager's initialization, and each of these ends in UpdateState. The button therefore takes its
 * first state only once the missions are loaded. UpdateState picks one of two sprite pairs and one
 * animator trigger, depending on whether any completed mission still holds an unclaimed reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementNotificationButton : GameBehavior {
	private const string cAchievementReachedTrigger = "achievementReached";
	private const string cUnclaimedRewardsTrigger = "rewardsUnclaimed";
	private const string cAnimationTriggerDefault = "default";
	[SerializeField] Animator Animator;
	[SerializeField] SpriteButton Button;
	[SerializeField] Sprite ButtonSprite;
	[SerializeField] Sprite ButtonSpritePressed;
	[SerializeField] Sprite RewardUnclaimedButtonSprite;
	[SerializeField] Sprite RewardUnclaimedButtonSpritePressed;

	void Awake() {
		SceneSingleton<MissionManager>.Instance.onMissionComplete += OnMissionComplete;
		SceneSingleton<MissionManager>.Instance.onMissionRewardClaimed += OnMissionRewardClaimed;
		SceneSingleton<MissionManager>.Instance.onInitialize += Initialize;
		AssertComponents();
	}

	void Initialize() {
		UpdateState();
	}

	void AssertComponents() {
		AssertNotNull(Animator);
		AssertNotNull(ButtonSprite);
		AssertNotNull(ButtonSpritePressed);
		AssertNotNull(RewardUnclaimedButtonSprite);
		AssertNotNull(RewardUnclaimedButtonSpritePressed);
	}

	void OnMissionComplete(Mission mission) {
		// The achievement trigger is set before UpdateState so the completion animation fires
		// first; UpdateState then sets its own trigger for the resulting state.
		Animator.SetTrigger(cAchievementReachedTrigger);
		UpdateState();
	}

	void OnMissionRewardClaimed(Mission mission) {
		UpdateState();
	}

	void UpdateState() {
		MissionList missions = SceneSingleton<MissionManager>.Instance.GetMissions();

		// This is true only for a mission that is complete and not yet claimed, so once every
		// finished reward is taken the button falls back to the default look.
		if (SceneSingleton<MissionManager>.Instance.UnclaimedRewardExists()) {
			Animator.SetTrigger(cUnclaimedRewardsTrigger);
			Button.SetSprites(RewardUnclaimedButtonSprite, RewardUnclaimedButtonSpritePressed);
		} else {
			Animator.SetTrigger(cAnimationTriggerDefault);
			Button.SetSprites(ButtonSprite, ButtonSpritePressed);
		}
	}
}
