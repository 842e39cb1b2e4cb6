using TMPro;
using UnityEngine;

/// <summary>
/// Shows a completed mission's reward; closing it runs the callback that grants the reward, so no
/// other popup may close it in passing.
/// </summary>
public sealed class PopupMissionComplete : Popup
{
	[SerializeField] private SpriteRenderer RewardIcon = default;
	[SerializeField] private TextMeshPro RewardLabel = default;

	public override bool allowAutoClose => false;

	public void Initialize(Mission mission)
	{
		RewardIcon.sprite = mission.RewardIcon;
		RewardLabel.text = mission.RewardText;
	}
}
