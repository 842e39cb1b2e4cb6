using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A value that tells its listeners when it changes (onChange) or is set up (onInitialize).
/// </summary>
[Serializable]
public class Observable<T> : ObservableBase
{
	[SerializeField]
	public T value;

	[field: NonSerialized]
	public event Action<T> onChange;

	[field: NonSerialized]
	public event Action<T> onInitialize;

	/// <summary>
	/// Listeners hear only a real change; assigning the current value again raises nothing.
	/// </summary>
	public void Assign(T newValue)
	{
		if (EqualityComparer<T>.Default.Equals(value, newValue))
		{
			return;
		}
		value = newValue;
		onChange?.Invoke(newValue);
	}

	public void Initialize(T newValue)
	{
		value = newValue;
		onInitialize?.Invoke(newValue);
	}

	protected override void RemoveListeners()
	{
		onChange = null;
		onInitialize = null;
	}

	public static implicit operator T(Observable<T> observable)
	{
		return observable.value;
	}
}
