// Stand-in for Unity's UnityEngine.GameObject, Transform and RectTransform: the hierarchy of scene
// objects, their components and plain positions (a world position is the parent's world position
// plus the local position; rotation and scale do not move children).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene;
		private Transform ownTransform;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, Type.EmptyTypes)
		{
		}

		/// <summary>
		/// typeof(RectTransform) among the components makes the transform a RectTransform.
		/// </summary>
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			ownTransform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
			Engine.Register(this);
			Engine.Attach(this, ownTransform);
			foreach (Type type in components)
			{
				if (!typeof(Transform).IsAssignableFrom(type))
				{
					AddComponent(type);
				}
			}
		}

		public Transform transform => ownTransform;

		public string tag { get; set; } = "Untagged";

		public int layer { get; set; }

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy
		{
			get
			{
				Transform parent = ownTransform.parent;
				return activeSelf && (parent == null || parent.gameObject.activeInHierarchy);
			}
		}

		/// <summary>
		/// Activating runs Awake of the components that never woke.
		/// </summary>
		public void SetActive(bool value)
		{
			if (activeSelf == value)
			{
				return;
			}
			activeSelf = value;
			if (value)
			{
				Engine.Wake(this);
			}
		}

		internal void SetActiveQuietly(bool value)
		{
			activeSelf = value;
		}

		public T GetComponent<T>()
		{
			foreach (Component component in components)
			{
				if (component is T match && !component.destroyed)
				{
					return match;
				}
			}
			return default;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component component in components)
			{
				if (type.IsInstanceOfType(component) && !component.destroyed)
				{
					return component;
				}
			}
			return null;
		}

		/// <summary>
		/// This object first, then its children depth first; only components on active objects.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			List<T> found = new List<T>();
			GetComponentsInChildren(found);
			return found.Count > 0 ? found[0] : default;
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			GetComponentsInChildren(found);
			return found.ToArray();
		}

		public void GetComponentsInChildren<T>(List<T> results)
		{
			results.Clear();
			if (activeInHierarchy)
			{
				Collect(this, results);
			}
		}

		private static void Collect<T>(GameObject gameObject, List<T> results)
		{
			if (gameObject.destroyed || !gameObject.activeSelf)
			{
				return;
			}
			foreach (Component component in gameObject.components)
			{
				if (component is T match && !component.destroyed)
				{
					results.Add(match);
				}
			}
			foreach (Transform child in gameObject.transform.children)
			{
				Collect(child.gameObject, results);
			}
		}

		/// <summary>
		/// This object first, then its parents; only components on active objects.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (Transform current = ownTransform; current != null; current = current.parent)
			{
				if (current.gameObject.activeInHierarchy)
				{
					T match = current.gameObject.GetComponent<T>();
					if (match != null)
					{
						return match;
					}
				}
			}
			return default;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>
		/// Outside a scene's build, the new component wakes at once if this object is active.
		/// </summary>
		public Component AddComponent(Type componentType)
		{
			if (typeof(Transform).IsAssignableFrom(componentType))
			{
				return componentType.IsInstanceOfType(ownTransform) ? ownTransform : null;
			}
			Component component = (Component)Activator.CreateInstance(componentType, true);
			Engine.Attach(this, component);
			Engine.WakeComponent(component);
			return component;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject gameObject in Engine.objects)
			{
				if (gameObject.tag == tag && !gameObject.destroyed && gameObject.activeInHierarchy)
				{
					return gameObject;
				}
			}
			return null;
		}
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>
		/// Rotations are kept as set and not combined with the parent's.
		/// </summary>
		public Quaternion rotation
		{
			get { return localRotation; }
			set { localRotation = value; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public int childCount => children.Count;

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void SetParent(Transform parent)
		{
			SetParent(parent, true);
		}

		/// <summary>
		/// worldPositionStays keeps the world position; otherwise the local position is kept.
		/// Moving an object under a prefab makes it part of the prefab; moving an inactive one under
		/// an active parent wakes it.
		/// </summary>
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			Vector3 worldPosition = position;
			bool wasActive = gameObject.activeInHierarchy;
			Attach(parent);
			if (worldPositionStays)
			{
				position = worldPosition;
			}
			if (parent != null && !parent.gameObject.inScene && gameObject.inScene)
			{
				Engine.RemoveFromScene(gameObject);
			}
			if (!wasActive)
			{
				Engine.Wake(gameObject);
			}
		}

		internal void Attach(Transform parent)
		{
			if (parentTransform != null)
			{
				parentTransform.children.Remove(this);
			}
			parentTransform = parent;
			if (parent != null)
			{
				parent.children.Add(this);
			}
		}

		public void Rotate(Vector3 eulers)
		{
			localRotation = Quaternion.Euler(localRotation.eulerAngles + eulers);
		}

		internal Vector3 lossyScale
		{
			get
			{
				Vector3 scale = localScale;
				for (Transform current = parentTransform; current != null; current = current.parentTransform)
				{
					scale = new Vector3(scale.x * current.localScale.x, scale.y * current.localScale.y, scale.z * current.localScale.z);
				}
				return scale;
			}
		}

		/// <summary>
		/// Undoes the accumulated scale only (a zero scale maps to zero).
		/// </summary>
		public Matrix4x4 worldToLocalMatrix
		{
			get
			{
				Vector3 scale = lossyScale;
				return Matrix4x4.Scale(new Vector3(Inverse(scale.x), Inverse(scale.y), Inverse(scale.z)));
			}
		}

		private static float Inverse(float value) => value == 0f ? 0f : 1f / value;
	}

	/// <summary>
	/// The layout values are stored as they are set; they do not move the object.
	/// </summary>
	public class RectTransform : Transform
	{
		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchoredPosition { get; set; }
		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

		public Rect rect => new Rect(-sizeDelta.x * 0.5f, -sizeDelta.y * 0.5f, sizeDelta.x, sizeDelta.y);
	}
}
