/*
 * Base for generator conditions: Initialize picks the scene Generator equal to the configured one
 * and asserts it exists, so subclasses call it before subscribing.
 */
using System;
using UnityEngine;

public abstract class ConditionGenerator : Condition
{
	[SerializeField] protected Generator GeneratorThisAppliesTo;
	protected Generator generatorInScene;

	public override void Initialize()
	{
		Generator[] generators = UnityEngine.Object.FindObjectsOfType<Generator>();
		generatorInScene = Array.Find(generators, gen => gen.Equals(GeneratorThisAppliesTo));
		GameBehavior.Assert(generatorInScene != null);
	}
}
