using System;
using System.Collections.Generic;

/// <summary>
/// Keeps track of every live observable so that all their listeners can be dropped at once.
/// </summary>
[Serializable]
public abstract class ObservableBase
{
	private static List<WeakReference<ObservableBase>> observables = new List<WeakReference<ObservableBase>>();

	protected ObservableBase()
	{
		observables.RemoveAll(reference => !reference.TryGetTarget(out _));
		observables.Add(new WeakReference<ObservableBase>(this));
	}

	protected abstract void RemoveListeners();

	public static void ResetObservables()
	{
		foreach (WeakReference<ObservableBase> reference in observables)
		{
			if (reference.TryGetTarget(out ObservableBase observable))
			{
				observable.RemoveListeners();
			}
		}
	}
}
