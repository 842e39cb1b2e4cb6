using UnityEngine;

public class AchievementNotificationView : GameBehavior {
	private const string cShowAnimation = "show";
	[SerializeField] TMPro.TextMeshPro MissionDescriptionLabel;
	[SerializeField] Animator Animator;

	void Awake() {
		SceneSingleton<MissionManager>.Instance.onMissionComplete += OnMissionComplete;
		AssertComponents();
	}

	void AssertComponents() {
		AssertNotNull(MissionDescriptionLabel);
		AssertNotNull(Animator);
	}

	/// <summary>
	/// Runs on every completion change that MissionManager reports, including a change back to
	/// incomplete.
	/// </summary>
	void OnMissionComplete(Mission mission) {
		MissionDescriptionLabel.text = mission.Description;
		Animator.SetTrigger(cShowAnimation);
	}
}
