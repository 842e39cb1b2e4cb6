using UnityEngine;

/// <summary>
/// The MonoBehaviour most game scripts derive from: assertions that report through Debug.Assert and
/// component lookups that assert they found something.
/// </summary>
public class GameBehavior : MonoBehaviour
{
	public static void Assert(bool condition)
	{
		Debug.Assert(condition);
	}

	public static void Assert(bool condition, string message)
	{
		Debug.Assert(condition, message);
	}

	public static void AssertNotNull(object obj)
	{
		Assert(IsNotNull(obj));
	}

	public static void AssertNotNull(object obj, string message)
	{
		Assert(IsNotNull(obj), message);
	}

	/// <summary>
	/// Destroyed engine objects count as null, as they do in Unity comparisons.
	/// </summary>
	private static bool IsNotNull(object obj)
	{
		Object unityObject = obj as Object;
		return unityObject is null ? obj != null : unityObject != null;
	}

	public T GetComponentAndAssert<T>()
	{
		T component = GetComponent<T>();
		AssertNotNull(component);
		return component;
	}

	/// <summary>
	/// Finds the component on a sibling, an object beside this one under the same parent.
	/// </summary>
	public T GetAdjacentComponentAndAssert<T>()
	{
		T component = default;
		Transform parent = transform.parent;
		for (int i = 0; parent != null && i < parent.childCount && component == null; i++)
		{
			Transform sibling = parent.GetChild(i);
			if (sibling != transform)
			{
				component = sibling.GetComponent<T>();
			}
		}
		AssertNotNull(component);
		return component;
	}
}
