using System;
using System.Collections.Generic;

/// <summary>
/// Tracks every live Singleton so that all of them can be rebuilt at once through ResetSingletons.
/// </summary>
public static class SingletonManager
{
	public static HashSet<SingletonBase> singletons = new HashSet<SingletonBase>();

	public static void RegisterSingleton(SingletonBase singleton)
	{
		singletons.Add(singleton);
	}

	public static void DeRegisterSingleton(SingletonBase singleton)
	{
		singletons.Remove(singleton);
	}

	public static void ResetSingletons()
	{
		// Copy Hashset, since each Singleton removes itself from the list
		// through the DeRegisterSingleton Method, which will modify the
		// hashset here and cause an Exception
		HashSet<SingletonBase> singletonBackup = new HashSet<SingletonBase>(singletons);
		foreach(SingletonBase singleton in singletonBackup)
		{
			singleton.Reset();
		}
		return;
	}
}

/// <summary>
/// Each Singleton registers itself with the manager when it is constructed, so the lazy factory
/// registers the instance it builds.
/// </summary>
public class Singleton<T> : SingletonBase where T : new()
{
	public Singleton()
	{
		SingletonManager.RegisterSingleton(this);
	}

	public static T Instance
	{
		get
		{
			return lazy.Value;
		}
	}

	/// <summary>
	/// Removes this instance from the manager and swaps in a fresh Lazy, so the next Instance
	/// access builds and registers a new T.
	/// </summary>
	public override void Reset()
	{
		SingletonManager.DeRegisterSingleton(this);
		lazy = new Lazy<T>(() => new T());
	}

	/// <summary>
	/// Lazy defers construction until first use; the static field is per closed generic type, so
	/// each T gets its own instance.
	/// </summary>
	static Lazy<T> lazy = new Lazy<T>(() => new T());
}

public abstract class SingletonBase
{
	public abstract void Reset();
}
