/*
 * Requirement met when a given generator is unlocked. Start listens for the unlock and completes
 * at once if the scene generator is already unlocked; otherwise progress starts at 0. Progress
 * only ever takes the values 0 and 1, and End stops listening.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "GeneratorsUnlocked", menuName = "ScriptConfigurations/Requirement/GeneratorsUnlocked", order = 1)]
public class RequirementGeneratorUnlocked : Requirement {
	public Generator GeneratorToUnlock;

	Generator generatorInScene;

	public override void Initialize() {
		base.Initialize();
		Generator[] generatorInScenes = FindObjectsOfType<Generator>();
		generatorInScene = Array.Find(generatorInScenes, gen => gen.Equals(GeneratorToUnlock));
	}

	public override void Start() {
		generatorInScene.onUnlock += OnGeneratorUnlock;
		if (!generatorInScene.isLocked) {
			OnGeneratorUnlock();
		} else {
			progress.Assign(0f);
		}
	}

	public override void End() {
		generatorInScene.onUnlock -= OnGeneratorUnlock;
	}

	private void OnGeneratorUnlock() {
		progress.Assign(1);
		isCompleted.Assign(true);
	}

	public override string GetDescription() {
		return "Unlock " + StringHelper.Uppercase(generatorInScene.Name);
	}

	public override Sprite GetIconSmall() {
		return generatorInScene.iconSmall;
	}

	public override Sprite GetIconLarge() {
		return generatorInScene.iconLarge;
	}
}
