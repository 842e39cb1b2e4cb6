/*
 * Base for tutorial conditions: one stored callback, replaced on each set, must exist before a
 * subclass reports reaching it.
 */
using UnityEngine;

public abstract class Condition : ScriptableObject
{
	System.Action onConditionReached;

	public abstract void Initialize();
	protected abstract void ConditionChanged();

	public void SetOnConditionReached(System.Action action)
	{
		onConditionReached = action;
	}

	protected void OnConditionReached()
	{
		onConditionReached();
	}
}
