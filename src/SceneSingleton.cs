/*
 * Finds the scene object of type T on first access and caches it; OnDestroy clears the cache so
 * the next access searches again.
 */
using UnityEngine;

public class SceneSingleton<T> : GameBehavior
	where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (T)FindObjectOfType(typeof(T));
				AssertNotNull(instance, "Error: an instance of " + typeof(T) + " was not found in scene");
			}
			return instance;
		}
	}

	public void OnDestroy()
	{
		instance = null;
	}
}
