// Stand-in for Unity's player loop and serialization, used by the other stand-in classes and the
// host: the scene's objects, scene loading (build, filling null serialized fields, OnEnable of
// assets, Awake), Start/Update, coroutines, delayed calls, Destroy and Instantiate's cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Engine
	{
		private const BindingFlags cDeclared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		private static readonly Assembly engineAssembly = typeof(Engine).Assembly;

		/// <summary>
		/// The scene's objects and components in creation order (prefabs are not in the scene).
		/// </summary>
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static string sceneName = "";
		internal static bool inFrame;

		private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static List<Component> builtComponents;
		private static List<ScriptableObject> builtAssets;
		private static string pendingLoad;
		private static readonly List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<KeyValuePair<double, Action>> delayedCalls = new List<KeyValuePair<double, Action>>();
		private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		private static bool anyDestroyed;
		private static int frameCount;

		internal static bool Building => builtComponents != null;

		#region Registration

		internal static void Register(GameObject gameObject)
		{
			gameObject.inScene = true;
			objects.Add(gameObject);
		}

		internal static void Attach(GameObject gameObject, Component component)
		{
			component.owner = gameObject;
			gameObject.components.Add(component);
			if (gameObject.inScene)
			{
				components.Add(component);
			}
			builtComponents?.Add(component);
		}

		internal static void AssetCreated(ScriptableObject asset)
		{
			if (Building)
			{
				builtAssets.Add(asset);
			}
			else
			{
				Send(asset, "OnEnable");
			}
		}

		/// <summary>
		/// Makes a hierarchy a prefab: out of the scene and away from its scene parent.
		/// </summary>
		internal static void MakePrefab(GameObject root)
		{
			if (root.transform.parent != null && root.transform.parent.gameObject.inScene)
			{
				root.transform.Attach(null);
			}
			RemoveFromScene(root);
		}

		internal static void RemoveFromScene(GameObject gameObject)
		{
			gameObject.inScene = false;
			objects.Remove(gameObject);
			foreach (Component component in gameObject.components)
			{
				components.Remove(component);
			}
			foreach (Transform child in gameObject.transform.children)
			{
				RemoveFromScene(child.gameObject);
			}
		}

		/// <summary>
		/// Found by Find* and the like: alive and active in the scene.
		/// </summary>
		internal static bool IsFindable(Component component)
		{
			return !component.destroyed && component.gameObject.inScene && component.gameObject.activeInHierarchy;
		}

		#endregion

		#region Messages

		/// <summary>
		/// The parameterless method of that name on the most derived type that has one, private or
		/// public.
		/// </summary>
		private static MethodInfo FindMessage(Type type, string name)
		{
			if (!messages.TryGetValue(type, out Dictionary<string, MethodInfo> cache))
			{
				cache = new Dictionary<string, MethodInfo>();
				messages[type] = cache;
			}
			if (!cache.TryGetValue(name, out MethodInfo method))
			{
				for (Type current = type; current != null && current.Assembly != engineAssembly && method == null; current = current.BaseType)
				{
					method = current.GetMethod(name, cDeclared, null, Type.EmptyTypes, null);
				}
				cache[name] = method;
			}
			return method;
		}

		/// <summary>
		/// Calls a Unity message; an exception is printed as an error line, as Unity logs it.
		/// </summary>
		internal static void Send(Object target, string message)
		{
			MethodInfo method = FindMessage(target.GetType(), message);
			if (method == null)
			{
				return;
			}
			try
			{
				method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
			catch (Exception exception)
			{
				Host.ReportError(exception);
			}
		}

		internal static void WakeComponent(Component component)
		{
			GameObject gameObject = component.gameObject;
			if (Building || component.awoken || component.destroyed || !gameObject.inScene || !gameObject.activeInHierarchy)
			{
				return;
			}
			component.awoken = true;
			if (component is MonoBehaviour)
			{
				Send(component, "Awake");
			}
		}

		/// <summary>
		/// Awake of the components that never woke, this object's first and then its children's,
		/// depth first; activeInHierarchy is checked right before each.
		/// </summary>
		internal static void Wake(GameObject gameObject)
		{
			if (Building || gameObject.destroyed || !gameObject.inScene || !gameObject.activeInHierarchy)
			{
				return;
			}
			foreach (Component component in gameObject.components.ToArray())
			{
				WakeComponent(component);
			}
			foreach (Transform child in gameObject.transform.children.ToArray())
			{
				Wake(child.gameObject);
			}
		}

		#endregion

		#region Scenes

		internal static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
		}

		internal static void LoadScene(string name)
		{
			if (inFrame)
			{
				pendingLoad = name;
			}
			else
			{
				LoadSceneNow(name);
			}
		}

		internal static AsyncOperation LoadSceneAsync(string name)
		{
			AsyncOperation operation = new AsyncOperation(name);
			asyncLoads.Add(operation);
			return operation;
		}

		/// <summary>
		/// Destroys the current scene, builds the new one, fills null serialized fields, runs
		/// OnEnable of the assets the build made, then Awake of every active object in hierarchy
		/// order.
		/// </summary>
		internal static void LoadSceneNow(string name)
		{
			if (!scenes.TryGetValue(name, out Action build))
			{
				throw new ArgumentException("Scene '" + name + "' is not registered");
			}
			Unload();
			sceneName = name;
			List<Component> madeComponents = new List<Component>();
			List<ScriptableObject> madeAssets = new List<ScriptableObject>();
			builtComponents = madeComponents;
			builtAssets = madeAssets;
			try
			{
				build();
			}
			finally
			{
				builtComponents = null;
				builtAssets = null;
			}

			HashSet<object> filled = new HashSet<object>(ReferenceEqualityComparer.Instance);
			foreach (Component component in madeComponents)
			{
				FillNulls(component, filled, 0);
			}
			foreach (ScriptableObject asset in madeAssets)
			{
				FillNulls(asset, filled, 0);
			}
			foreach (ScriptableObject asset in madeAssets)
			{
				Send(asset, "OnEnable");
			}
			foreach (GameObject gameObject in objects.ToArray())
			{
				if (gameObject.transform.parent == null)
				{
					Wake(gameObject);
				}
			}
			// Objects that an Awake moved to a part of the tree already visited.
			foreach (GameObject gameObject in objects.ToArray())
			{
				Wake(gameObject);
			}
		}

		/// <summary>
		/// Destroys every object of the current scene (OnDestroy) and what runs with them.
		/// </summary>
		internal static void Unload()
		{
			foreach (GameObject gameObject in objects.ToArray())
			{
				if (gameObject.transform.parent == null)
				{
					DestroyHierarchy(gameObject);
				}
			}
			objects.Clear();
			components.Clear();
			coroutines.Clear();
			asyncLoads.Clear();
			pendingLoad = null;
			anyDestroyed = false;
		}

		internal static void Reset()
		{
			Unload();
			delayedCalls.Clear();
			sceneName = "";
			Time.Reset();
			Random.Reset();
			Input.mousePosition = Vector3.zero;
		}

		#endregion

		#region Frames

		/// <summary>
		/// Start of components not started yet, Update, coroutines, particles, background loads and
		/// delayed calls; then the end of the frame.
		/// </summary>
		internal static void Frame()
		{
			Time.Advance();
			frameCount++;
			inFrame = true;
			try
			{
				Component[] current = components.ToArray();
				foreach (Component component in current)
				{
					if (component is MonoBehaviour behaviour && !behaviour.started && behaviour.awoken && behaviour.enabled && IsFindable(behaviour))
					{
						behaviour.started = true;
						Send(behaviour, "Start");
					}
				}
				foreach (Component component in current)
				{
					if (component is MonoBehaviour behaviour && behaviour.started && behaviour.enabled && IsFindable(behaviour))
					{
						Send(behaviour, "Update");
					}
				}
				foreach (Coroutine coroutine in coroutines.ToArray())
				{
					if (coroutine.frameStarted == frameCount)
					{
						continue;
					}
					if (coroutine.owner.destroyed || !Step(coroutine))
					{
						coroutines.Remove(coroutine);
					}
				}
				foreach (Component component in components.ToArray())
				{
					if (component is ParticleSystem system && IsFindable(system))
					{
						system.Tick(Time.deltaTime);
					}
				}
				foreach (AsyncOperation operation in asyncLoads)
				{
					operation.Tick();
				}
				RunDelayedCalls();
			}
			finally
			{
				inFrame = false;
			}
			EndOfFrame();
		}

		/// <summary>
		/// Destroyed objects leave the scene; a requested scene load is performed.
		/// </summary>
		internal static void EndOfFrame()
		{
			RemoveDestroyed();
			foreach (AsyncOperation operation in asyncLoads.ToArray())
			{
				if (operation.ReadyToActivate)
				{
					LoadSceneNow(operation.sceneName);
					operation.progress = 1f;
					operation.isDone = true;
				}
			}
			if (pendingLoad != null)
			{
				string name = pendingLoad;
				pendingLoad = null;
				LoadSceneNow(name);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine(owner, routine, frameCount);
			if (Step(coroutine))
			{
				coroutines.Add(coroutine);
			}
			return coroutine;
		}

		/// <summary>
		/// Runs a coroutine to its next yield; whatever it yields, it goes on in the next frame
		/// (one started during a frame first goes on in the frame after).
		/// </summary>
		private static bool Step(Coroutine coroutine)
		{
			try
			{
				return coroutine.routine.MoveNext();
			}
			catch (Exception exception)
			{
				Host.ReportError(exception);
				return false;
			}
		}

		internal static void DelayedCall(float delay, Action action)
		{
			delayedCalls.Add(new KeyValuePair<double, Action>(Time.gameTime + delay, action));
		}

		private static void RunDelayedCalls()
		{
			foreach (KeyValuePair<double, Action> call in delayedCalls.ToArray())
			{
				if (call.Key <= Time.gameTime + 1e-9)
				{
					delayedCalls.Remove(call);
					try
					{
						call.Value();
					}
					catch (Exception exception)
					{
						Host.ReportError(exception);
					}
				}
			}
		}

		#endregion

		#region Destroy

		/// <summary>
		/// OnDestroy runs at once on the awoken behaviours; the objects then equal null and leave the
		/// scene at the end of the frame.
		/// </summary>
		internal static void Destroy(Object target)
		{
			if (target is null || target.destroyed)
			{
				return;
			}
			if (target is GameObject gameObject)
			{
				DestroyHierarchy(gameObject);
			}
			else if (target is Component component)
			{
				if (component is Transform)
				{
					return;
				}
				DestroyComponent(component);
			}
			else
			{
				target.destroyed = true;
			}
			anyDestroyed = true;
		}

		private static void DestroyComponent(Component component)
		{
			if (component is MonoBehaviour && component.awoken)
			{
				Send(component, "OnDestroy");
			}
			component.destroyed = true;
		}

		private static void DestroyHierarchy(GameObject gameObject)
		{
			if (gameObject.destroyed)
			{
				return;
			}
			foreach (Component component in gameObject.components.ToArray())
			{
				if (!component.destroyed)
				{
					DestroyComponent(component);
				}
			}
			foreach (Transform child in gameObject.transform.children.ToArray())
			{
				DestroyHierarchy(child.gameObject);
			}
			gameObject.destroyed = true;
		}

		internal static void RemoveDestroyed()
		{
			if (!anyDestroyed)
			{
				return;
			}
			anyDestroyed = false;
			foreach (GameObject gameObject in objects.ToArray())
			{
				if (gameObject.destroyed)
				{
					gameObject.transform.Attach(null);
				}
				else
				{
					gameObject.components.RemoveAll(component => component.destroyed);
				}
			}
			objects.RemoveAll(gameObject => gameObject.destroyed);
			components.RemoveAll(component => component.destroyed);
			coroutines.RemoveAll(coroutine => coroutine.owner.destroyed);
		}

		#endregion

		#region Serialization

		/// <summary>
		/// Public or [SerializeField], not [NonSerialized], static, const, readonly or a delegate.
		/// </summary>
		private static bool IsSerialized(FieldInfo field)
		{
			return !field.IsStatic && !field.IsInitOnly && !field.IsLiteral && !field.IsDefined(typeof(NonSerializedAttribute), false)
				&& (field.IsPublic || field.IsDefined(typeof(SerializeField), false))
				&& !typeof(Delegate).IsAssignableFrom(field.FieldType);
		}

		/// <summary>
		/// A [Serializable] class or struct of the game's own, not an engine object.
		/// </summary>
		private static bool IsPlainSerializable(Type type)
		{
			return type.IsDefined(typeof(SerializableAttribute), false)
				&& !type.IsPrimitive && !type.IsEnum && !type.IsAbstract && !type.IsInterface && !type.IsArray
				&& !typeof(Object).IsAssignableFrom(type) && !typeof(Delegate).IsAssignableFrom(type)
				&& type.Assembly != engineAssembly && type.Assembly != typeof(object).Assembly;
		}

		private static bool IsList(Type type)
		{
			return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
		}

		private static Type ElementType(Type collection)
		{
			return collection.IsArray ? collection.GetElementType() : collection.GetGenericArguments()[0];
		}

		private static object NewPlain(Type type)
		{
			if (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
			{
				return Activator.CreateInstance(type, true);
			}
			return RuntimeHelpers.GetUninitializedObject(type);
		}

		/// <summary>
		/// Unity never leaves a serialized string, array, list or serializable class null.
		/// </summary>
		private static void FillNulls(object target, HashSet<object> filled, int depth)
		{
			if (!filled.Add(target) || depth > 10)
			{
				return;
			}
			for (Type type = target.GetType(); type != null && type.Assembly != engineAssembly && type != typeof(object) && type != typeof(ValueType); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(cDeclared))
				{
					if (IsSerialized(field))
					{
						object value = field.GetValue(target);
						object result = Filled(value, field.FieldType, filled, depth);
						if (!ReferenceEquals(value, result))
						{
							field.SetValue(target, result);
						}
					}
				}
			}
		}

		private static object Filled(object value, Type type, HashSet<object> filled, int depth)
		{
			if (value == null)
			{
				if (type == typeof(string))
				{
					return "";
				}
				if (type.IsArray)
				{
					return Array.CreateInstance(type.GetElementType(), 0);
				}
				if (IsList(type))
				{
					return Activator.CreateInstance(type);
				}
				if (!IsPlainSerializable(type))
				{
					return null;
				}
				value = NewPlain(type);
			}
			if (value is IList list && (type.IsArray || IsList(type)))
			{
				Type elementType = ElementType(type);
				if (elementType == typeof(string) || IsPlainSerializable(elementType))
				{
					for (int i = 0; i < list.Count; i++)
					{
						list[i] = Filled(list[i], elementType, filled, depth + 1);
					}
				}
			}
			else if (IsPlainSerializable(value.GetType()))
			{
				FillNulls(value, filled, depth + 1);
			}
			return value;
		}

		#endregion

		#region Instantiate

		/// <summary>
		/// A GameObject or a component's GameObject is cloned with its whole hierarchy; other
		/// objects (materials, assets) are copied shallowly.
		/// </summary>
		internal static Object Instantiate(Object original, Transform parent, bool placeInWorld, Vector3 position, Quaternion rotation)
		{
			if (original == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject source = original is GameObject gameObject ? gameObject : (original as Component)?.gameObject;
			if (source == null)
			{
				Object copy = original.ShallowCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}

			Dictionary<Object, Object> counterparts = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject clone = CloneObjects(source, counterparts);
			clone.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in counterparts)
			{
				if (pair.Key is Component component && !(component is Transform))
				{
					CopyFields(component, pair.Value, counterparts, 0);
				}
			}
			if (parent != null)
			{
				clone.transform.SetParent(parent, false);
			}
			if (placeInWorld)
			{
				clone.transform.position = position;
				clone.transform.rotation = rotation;
			}
			Wake(clone);
			return counterparts[original];
		}

		/// <summary>
		/// New objects and components (constructed, so their field initializers run) mirroring the
		/// source's hierarchy; fields are copied afterwards.
		/// </summary>
		private static GameObject CloneObjects(GameObject source, Dictionary<Object, Object> counterparts)
		{
			Transform from = source.transform;
			GameObject clone = new GameObject(source.name, from is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
			clone.tag = source.tag;
			clone.layer = source.layer;
			clone.SetActiveQuietly(source.activeSelf);
			Transform to = clone.transform;
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			if (from is RectTransform fromRect && to is RectTransform toRect)
			{
				toRect.anchorMin = fromRect.anchorMin;
				toRect.anchorMax = fromRect.anchorMax;
				toRect.anchoredPosition = fromRect.anchoredPosition;
				toRect.sizeDelta = fromRect.sizeDelta;
			}
			counterparts[source] = clone;
			counterparts[from] = to;

			foreach (Component component in source.components)
			{
				if (!(component is Transform) && !component.destroyed)
				{
					Component copy = (Component)Activator.CreateInstance(component.GetType(), true);
					Attach(clone, copy);
					counterparts[component] = copy;
				}
			}
			foreach (Transform child in from.children)
			{
				if (!child.destroyed)
				{
					CloneObjects(child.gameObject, counterparts).transform.Attach(to);
				}
			}
			return clone;
		}

		/// <summary>
		/// Copies the serialized fields of the game's classes, and every field of the engine's own
		/// components but those marked [NonSerialized].
		/// </summary>
		private static void CopyFields(object source, object target, Dictionary<Object, Object> counterparts, int depth)
		{
			for (Type type = source.GetType(); type != typeof(Component) && type != typeof(Object) && type != typeof(object) && type != typeof(ValueType); type = type.BaseType)
			{
				bool engineType = type.Assembly == engineAssembly;
				foreach (FieldInfo field in type.GetFields(cDeclared))
				{
					if (engineType ? field.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(field.FieldType) : !IsSerialized(field))
					{
						continue;
					}
					if (TryCopy(field.GetValue(source), counterparts, depth, out object copy))
					{
						field.SetValue(target, copy);
					}
				}
			}
		}

		/// <summary>
		/// Objects of the cloned hierarchy become their counterparts, other objects stay;
		/// arrays, lists and serializable classes are copied deeply. False for a value that is not
		/// serialized (the clone keeps its own).
		/// </summary>
		private static bool TryCopy(object value, Dictionary<Object, Object> counterparts, int depth, out object copy)
		{
			copy = value;
			if (value == null || value is string)
			{
				return true;
			}
			if (value is Object unityObject)
			{
				if (counterparts.TryGetValue(unityObject, out Object counterpart))
				{
					copy = counterpart;
				}
				return true;
			}
			Type type = value.GetType();
			if (type.IsPrimitive || type.IsEnum || value is decimal || (type.IsValueType && type.Assembly == engineAssembly))
			{
				return true;
			}
			if (depth > 10)
			{
				return false;
			}
			if (value is Array array)
			{
				Array arrayCopy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					if (TryCopy(array.GetValue(i), counterparts, depth + 1, out object element))
					{
						arrayCopy.SetValue(element, i);
					}
				}
				copy = arrayCopy;
				return true;
			}
			if (IsList(type))
			{
				IList listCopy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
				{
					listCopy.Add(TryCopy(item, counterparts, depth + 1, out object element) ? element : null);
				}
				copy = listCopy;
				return true;
			}
			if (IsPlainSerializable(type))
			{
				copy = NewPlain(type);
				CopyFields(value, copy, counterparts, depth + 1);
				return true;
			}
			return false;
		}

		#endregion
	}
}
