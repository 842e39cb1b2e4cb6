/*
 * Requirement met once a given generator owns at least a target number of producers. Initialize
 * finds the scene generator equal to the configured asset. Start listens to its producer changes
 * and checks immediately, so a target that is already reached completes at start. End removes the
 * listener.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "RequirementProducerAmount", menuName = "ScriptConfigurations/Requirement/ProducerAmountReached", order = 1)]
public class RequirementGeneratorAmount : Requirement {
	public Generator GeneratorThisAppliesTo;
	public double NumberOfProducersToReach;

	Generator generatorInScene;

	public override void Initialize() {
		base.Initialize();
		Generator[] generatorInScenes = FindObjectsOfType<Generator>();
		generatorInScene = Array.Find(generatorInScenes, gen => gen.Equals(GeneratorThisAppliesTo));
	}

	public override void Start() {
		generatorInScene.onAddRemoveProducers += UpdateRequirement;
		UpdateRequirement();
	}

	public override void End() {
		generatorInScene.onAddRemoveProducers -= UpdateRequirement;
	}

	void UpdateRequirement() {
		UpdateProgress();
		// Completion is only ever set to true here; losing producers later lowers progress but
		// does not undo completion.
		if (generatorInScene.totalProducers >= NumberOfProducersToReach) {
			isCompleted.Assign(true);
		}
	}

	void UpdateProgress() {
		// Progress is the owned share of the target, capped at 1: 50 producers toward 200 gives
		// 0.25, and 300 toward 200 gives 1.
		progress.Assign(Mathf.Min(1, (float)(generatorInScene.totalProducers / NumberOfProducersToReach)));
	}

	public override string GetDescription() {
		return "Create " + NumberOfProducersToReach + " " + StringHelper.Uppercase(generatorInScene.Name) + "S";
	}

	public override Sprite GetIconSmall() {
		return generatorInScene.iconSmall;
	}

	public override Sprite GetIconLarge() {
		return generatorInScene.iconLarge;
	}

	public override void Sacrifice() {
		// Removes exactly the target number of producers from the scene generator.
		generatorInScene.RemoveProducers(NumberOfProducersToReach);
	}

	public override string GetSacrificeText() {
		return StringHelper.DoubleToIdleFormat(NumberOfProducersToReach) + " " + generatorInScene.Name + "s";
	}
}
