using TMPro;
using UnityEngine;

/// <summary>
/// One mission in the achievement list: what to do, its reward and progress, and the claim button
/// once it is completed.
/// </summary>
public class AchievementView : GameBehavior
{
	[SerializeField] private TextMeshPro DescriptionLabel = default;
	[SerializeField] private SpriteRenderer Icon = default;
	[SerializeField] private SpriteRenderer RewardIcon = default;
	[SerializeField] private TextMeshPro RewardLabel = default;
	[SerializeField] private FillBar ProgressBar = default;
	[SerializeField] private SpriteButton ClaimButton = default;

	private Mission mission;

	public void Initialize(Mission mission)
	{
		this.mission = mission;
		DescriptionLabel.text = mission.Description;
		Icon.sprite = mission.IconSmall;
		RewardIcon.sprite = mission.RewardIcon;
		RewardLabel.text = mission.RewardText;

		mission.progress.onChange += OnProgressChanged;
		mission.isCompleted.onChange += OnCompletedChanged;
		ClaimButton.onTrigger += Claim;

		OnProgressChanged(mission.progress);
		OnCompletedChanged(mission.isCompleted);
	}

	private void OnProgressChanged(float progress)
	{
		ProgressBar.SetFraction(progress);
	}

	private void OnCompletedChanged(bool completed)
	{
		ClaimButton.Enabled = completed;
	}

	private void Claim()
	{
		mission.progress.onChange -= OnProgressChanged;
		mission.isCompleted.onChange -= OnCompletedChanged;
		mission.GainReward();
		Destroy(gameObject);
	}
}
