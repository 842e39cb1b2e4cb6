/*
 * Keeps a panel's building button in step with the building's level and plays construction effects
 * when a higher tier unlocks. Awake finds the parent Panel, checks every serialized reference and
 * subscribes to the panel's level-changed and level-unlocked events, so both handlers run only
 * when the panel raises them. A level change swaps the button sprite. Unlocking one of the upper
 * three tiers spawns dust, hammer and plank particles at that tier's spawn point.
 */
using System;
using UnityEngine;

public class HouseBuildingView : GameBehavior
{
	[SerializeField]
	private SpriteButton ShowButton;
	[SerializeField]
	private Sprite[] BuildingSprites;

	[SerializeField]
	private Transform BuildingTier1Spawn;
	[SerializeField]
	private Transform BuildingTier2Spawn;
	[SerializeField]
	private Transform BuildingTier3Spawn;

	[SerializeField]
	private ParticleSystem BuildDustVFX;
	[SerializeField]
	private ParticleSystem BuildHammerVFX;
	[SerializeField]
	private ParticleSystem BuildPlankVFX;

	private Panel panel;

	private void Awake()
	{
		this.panel = this.GetComponentInParent<Panel>();

		AssertComponents();
		Subscribe();
	}

	#region Setup

	private void AssertComponents()
	{
		AssertNotNull(panel);

		Assert(BuildingSprites.Length >= 4, "building Sprites not linked in scene");

		AssertNotNull(ShowButton);

		AssertNotNull(this.BuildingTier1Spawn);
		AssertNotNull(this.BuildingTier2Spawn);
		AssertNotNull(this.BuildingTier3Spawn);

		AssertNotNull(BuildDustVFX);
		AssertNotNull(BuildHammerVFX);
		AssertNotNull(BuildPlankVFX);
	}

	private void Subscribe()
	{
		this.panel.onBuildingLevelChanged += OnBuildingLevelChanged;
		this.panel.onBuildingLevelUnlock += OnBuildingLevelUnlock;
	}

	#endregion

	#region Events

	public void OnBuildingLevelChanged()
	{
		// The sprite index is the numeric level minus one, clamped at zero. Levels 0 and 1 both
		// show the first sprite and level 4 shows index 3, which is why at least four sprites are
		// required.
		int currentLevel = (int)this.panel.GetBuildingLevel();
		this.ShowButton.SetSprites(
			this.BuildingSprites[Math.Max(0, currentLevel-1)],
			this.BuildingSprites[Math.Max(0, currentLevel-1)],
			this.BuildingSprites[Math.Max(0, currentLevel-1)]
			);
		ShowButton.UpdateSpriteCollider();
	}

	private void SpawnBuildingConstrVFXat(Vector3 position)
	{
		// Each effect is parented to this view, so it moves with the view and is destroyed along
		// with it.
		Instantiate<ParticleSystem>(BuildHammerVFX, position, Quaternion.Euler(260f, -90f, 90f), this.transform);
		Instantiate<ParticleSystem>(BuildPlankVFX, position, Quaternion.Euler(260f, -90f, 90f), this.transform);
		Instantiate<ParticleSystem>(BuildDustVFX, position, Quaternion.Euler(270f, 0f, 0f), this.transform);
	}

	public void OnBuildingLevelUnlock()
	{
		switch (this.panel.GetBuildingLevel())
		{
			case BuildingLevel.UnlockedLand:
			case BuildingLevel.BasicBuilding:
				// do nothing, do not spawn particles 
				break;

			case BuildingLevel.AdvancedBuilding:
				SpawnBuildingConstrVFXat(BuildingTier1Spawn.position);
				break;

			case BuildingLevel.ExpandedBuilding:
				SpawnBuildingConstrVFXat(BuildingTier2Spawn.position);
				break;

			case BuildingLevel.FullExpandedBuilding:
				SpawnBuildingConstrVFXat(BuildingTier3Spawn.position);
				break;

			default:
				Assert(false);
				break;
		}
	}

	#endregion

}
