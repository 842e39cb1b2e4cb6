/*
 * Shows a mission's description and plays a "show" animation each time MissionManager reports a
 * completed mission. The subscription is made in Awake, so the view only catches completions that
 * happen after it has woken.
 */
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
	/// Runs when MissionManager reports that a mission became complete.
	/// </summary>
	void OnMissionComplete(Mission mission) {
		MissionDescriptionLabel.text = mission.Description;
		Animator.SetTrigger(cShowAnimation);
	}
}
