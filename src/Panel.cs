using System;
using UnityEngine;

/// <summary>
/// One page of the game with its generators and its house below it; the building grows with the
/// number of unlocked generators.
/// </summary>
public class Panel : GameBehavior
{
	public event Action onBuildingLevelChanged;
	public event Action onBuildingLevelUnlock;

	private Generator[] generators;
	private House house;
	private BuildingLevel buildingLevel;

	private void Awake()
	{
		generators = GetComponentsInChildren<Generator>();
		house = GetComponentInChildren<House>();
		AssertNotNull(house);

		foreach (Generator generator in generators)
		{
			generator.onUnlock += OnGeneratorUnlock;
		}
	}

	public void Initialize()
	{
		house.Initialize();
		foreach (Generator generator in generators)
		{
			generator.Initialize();
		}

		buildingLevel = GetBuildingLevel();
		onBuildingLevelChanged?.Invoke();
	}

	public void Save()
	{
		SaveHelper.Save(house);
		foreach (Generator generator in generators)
		{
			SaveHelper.Save(generator);
		}
	}

	public Generator[] GetGenerators()
	{
		return generators;
	}

	/// <summary>
	/// No unlocked generator gives the bare land, one the basic building, four or more the fully
	/// expanded one.
	/// </summary>
	public BuildingLevel GetBuildingLevel()
	{
		int unlockedGenerators = Array.FindAll(generators, generator => !generator.isLocked).Length;
		return (BuildingLevel)Math.Min(unlockedGenerators, (int)BuildingLevel.FullExpandedBuilding);
	}

	private void OnGeneratorUnlock()
	{
		BuildingLevel newBuildingLevel = GetBuildingLevel();
		if (newBuildingLevel != buildingLevel)
		{
			buildingLevel = newBuildingLevel;
			onBuildingLevelChanged?.Invoke();
			onBuildingLevelUnlock?.Invoke();
		}
	}
}
