/*
 * Requirement met once a generator's level reaches a target. Like the producer-count requirement,
 * it finds the matching scene generator in Initialize and listens for level changes between Start
 * and End. It also checks at Start, so a level that is already reached completes at once.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "RequirementGeneratorLevel", menuName = "ScriptConfigurations/Requirement/GeneratorLevelReached", order = 1)]
public class RequirementGeneratorLevel : Requirement {
	public Generator GeneratorThisAppliesTo;
	public int levelToReach = 1;

	Generator generatorInScene;

	public override void Initialize() {
		base.Initialize();
		Generator[] generatorInScenes = FindObjectsOfType<Generator>();
		generatorInScene = Array.Find(generatorInScenes, gen => gen.Equals(GeneratorThisAppliesTo));
	}

	public override void Start() {
		generatorInScene.onLevelChanged += UpdateRequirement;
		UpdateRequirement();
	}

	public override void End() {
		generatorInScene.onLevelChanged -= UpdateRequirement;
	}

	void UpdateRequirement() {
		UpdateProgress();
		// Completion is latched: a later drop in level lowers progress only.
		if (generatorInScene.currentLevel >= levelToReach) {
			isCompleted.Assign(true);
		}
	}

	void UpdateProgress() {
		// The cast makes this a float division, so level 3 of 4 gives 0.75 rather than 0.
		progress.Assign(Mathf.Min(1, (float)generatorInScene.currentLevel / levelToReach));
	}

	public override string GetDescription() {
		return "Speedup the " + StringHelper.Uppercase(generatorInScene.Name) + " " + levelToReach + StringHelper.Uppercase(" times");
	}

	public override Sprite GetIconSmall() {
		return generatorInScene.iconSmall;
	}

	public override Sprite GetIconLarge() {
		return generatorInScene.iconLarge;
	}

	public override void Sacrifice() {
		// Sacrifice lowers the generator's level by the target amount.
		generatorInScene.currentLevel -= levelToReach;
	}

	public override string GetSacrificeText() {
		return StringHelper.Uppercase(generatorInScene.Name) + " " + levelToReach + " Speedups";
	}
}
