// Stand-in for the Unity editor and player around the game: scenes are registered as code that
// builds them, the host runs the frames and delivers typed commands (tap, hold, swipe, slide, wait,
// pause, show, quit) as a player's touches would arrive, and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Host
	{
		private static bool quitRequested;

		public static TextWriter Output { get; private set; } = Console.Out;

		/// <summary>
		/// Debug.Assert failures since Host.Start.
		/// </summary>
		public static int AssertFailures { get; private set; }

		/// <summary>
		/// build makes the scene's objects with new GameObject, AddComponent and
		/// ScriptableObject.CreateInstance; it runs each time the scene loads.
		/// </summary>
		public static void RegisterScene(string name, Action build)
		{
			Engine.RegisterScene(name, build);
		}

		/// <summary>
		/// Marks a hierarchy made in a build as a prefab: it leaves the scene (and its scene parent),
		/// never wakes and is never found; it is only there to be instantiated.
		/// </summary>
		public static void MakePrefab(GameObject root)
		{
			Engine.MakePrefab(root);
		}

		/// <summary>
		/// Destroys any current scene, resets time, input and pending work, and loads firstScene
		/// (build, null fields filled, OnEnable, Awake). No frame runs.
		/// </summary>
		public static void Start(string firstScene, string saveFolder, TextWriter output)
		{
			Output = output ?? Console.Out;
			Engine.Reset();
			Application.persistentDataPath = saveFolder;
			AssertFailures = 0;
			Engine.LoadSceneNow(firstScene);
		}

		/// <summary>
		/// Destroys the current scene (OnDestroy of all) and drops pending work.
		/// </summary>
		public static void Stop()
		{
			Engine.Reset();
		}

		/// <summary>
		/// Executes commands one a line until quit or the end of input.
		/// </summary>
		public static void Run(TextReader input)
		{
			quitRequested = false;
			string line;
			while (!quitRequested && (line = input.ReadLine()) != null)
			{
				Execute(line);
			}
		}

		/// <summary>
		/// One command; errors, and exceptions thrown by the game, print one "error:" line.
		/// </summary>
		public static void Execute(string commandLine)
		{
			string line = commandLine.Trim();
			if (line.Length == 0)
			{
				return;
			}
			int space = line.IndexOf(' ');
			string command = space < 0 ? line : line.Substring(0, space);
			string arguments = space < 0 ? "" : line.Substring(space + 1).Trim();
			try
			{
				switch (command)
				{
					case "tap":
						Tap(arguments);
						break;
					case "hold":
						Hold(PathOf(arguments, "hold PATH SECONDS"), LastNumber(arguments, "hold PATH SECONDS"));
						break;
					case "swipe":
						Swipe(Number(arguments));
						break;
					case "slide":
						Slide(PathOf(arguments, "slide PATH VALUE"), LastNumber(arguments, "slide PATH VALUE"));
						break;
					case "wait":
						Wait(Number(arguments));
						break;
					case "pause":
						Time.realTime += Number(arguments);
						break;
					case "show":
						Show(arguments);
						break;
					case "quit":
						quitRequested = true;
						break;
					default:
						Output.WriteLine("error: unknown command: " + line);
						break;
				}
			}
			catch (Exception exception)
			{
				ReportError(exception);
			}
			finally
			{
				if (!Engine.inFrame)
				{
					Engine.RemoveDestroyed();
				}
			}
		}

		/// <summary>
		/// One frame: Start of components not started yet, Update, coroutines, particles, background
		/// loads, delayed calls; then destroyed objects leave and a requested scene loads.
		/// </summary>
		public static void Frame()
		{
			Engine.Frame();
		}

		/// <summary>
		/// Frames for that much game time (0.05 s each).
		/// </summary>
		public static void Wait(double seconds)
		{
			int frames = (int)Math.Ceiling(seconds / Time.cFrameLength - 1e-6);
			for (int i = 0; i < frames; i++)
			{
				Engine.Frame();
			}
		}

		/// <summary>
		/// The single visible scene object at path: its name, or names of ancestors and its own
		/// separated by '/' (ancestors in order, not necessarily direct parents; a direct chain wins
		/// when several match). A path ending in #N picks the Nth of several objects of the same
		/// name (clones), in the order show lists them. Prints an error line and gives null if none
		/// or several match.
		/// </summary>
		public static GameObject Find(string path)
		{
			int index = 0;
			int mark = path.LastIndexOf('#');
			string pathWithoutIndex = mark < 0 || !int.TryParse(path.Substring(mark + 1), out index) ? path : path.Substring(0, mark);
			string[] names = pathWithoutIndex.Split('/', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
			List<GameObject> found = new List<GameObject>();
			if (names.Length > 0)
			{
				foreach (GameObject gameObject in Engine.objects)
				{
					if (gameObject.name == names[names.Length - 1] && Visible(gameObject) && Matches(gameObject, names, false))
					{
						found.Add(gameObject);
					}
				}
			}
			if (index > 0 && index <= found.Count)
			{
				return found[index - 1];
			}
			if (found.Count > 1 && index == 0)
			{
				List<GameObject> direct = found.FindAll(gameObject => Matches(gameObject, names, true));
				if (direct.Count == 1)
				{
					return direct[0];
				}
			}
			if (found.Count == 1 && index == 0)
			{
				return found[0];
			}
			Output.WriteLine(found.Count == 0 ? "error: no object at " + path : "error: " + found.Count + " objects at " + path);
			return null;
		}

		internal static void ReportError(Exception exception)
		{
			Output.WriteLine("error: " + exception.Message);
		}

		internal static void AssertFailed(string line)
		{
			AssertFailures++;
			Output.WriteLine(line);
		}

		#region Commands

		private static void Tap(string path)
		{
			GameObject target = Find(path);
			if (target == null)
			{
				return;
			}
			PointerEventData data = new PointerEventData(EventSystem.current);
			Deliver<IPointerDownHandler>(target, handler => handler.OnPointerDown(data));
			Deliver<IPointerUpHandler>(target, handler => handler.OnPointerUp(data));
			Deliver<IPointerClickHandler>(target, handler => handler.OnPointerClick(data));
		}

		private static void Hold(string path, double seconds)
		{
			GameObject target = Find(path);
			if (target == null)
			{
				return;
			}
			PointerEventData data = new PointerEventData(EventSystem.current);
			Deliver<IPointerDownHandler>(target, handler => handler.OnPointerDown(data));
			Wait(seconds);
			Deliver<IPointerUpHandler>(target, handler => handler.OnPointerUp(data));
			Deliver<IPointerClickHandler>(target, handler => handler.OnPointerClick(data));
		}

		/// <summary>
		/// Like Unity's ExecuteEvents.ExecuteHierarchy: the first object from the target up through
		/// its parents with an active, enabled handler gets the event, on all its handlers.
		/// </summary>
		private static void Deliver<T>(GameObject target, Action<T> send)
		{
			for (Transform current = target.transform; current != null; current = current.parent)
			{
				List<Component> handlers = current.gameObject.components.FindAll(component => component is T && IsActiveAndEnabled(component));
				if (handlers.Count > 0)
				{
					foreach (Component handler in handlers)
					{
						if (!handler.destroyed)
						{
							send((T)(object)handler);
						}
					}
					return;
				}
			}
		}

		/// <summary>
		/// A drag on the scene's drag handlers from the screen's centre: begin, five steps of dx/5
		/// with a frame after each, end, then a second of frames to let the page settle.
		/// </summary>
		private static void Swipe(double dx)
		{
			List<Component> handlers = Engine.components.FindAll(component => component is IBeginDragHandler && IsActiveAndEnabled(component));
			if (handlers.Count == 0)
			{
				Output.WriteLine("error: nothing to swipe");
				return;
			}
			PointerEventData data = new PointerEventData(EventSystem.current);
			Input.mousePosition = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);
			foreach (Component handler in handlers)
			{
				((IBeginDragHandler)handler).OnBeginDrag(data);
			}
			for (int step = 0; step < 5; step++)
			{
				Input.mousePosition += new Vector3((float)(dx / 5), 0f, 0f);
				foreach (Component handler in handlers)
				{
					(handler as IDragHandler)?.OnDrag(data);
				}
				Engine.Frame();
			}
			foreach (Component handler in handlers)
			{
				(handler as IEndDragHandler)?.OnEndDrag(data);
			}
			Wait(1.0);
		}

		private static void Slide(string path, double value)
		{
			GameObject target = Find(path);
			if (target == null)
			{
				return;
			}
			Slider slider = target.GetComponent<Slider>();
			if (slider == null)
			{
				Output.WriteLine("error: no slider at " + path);
				return;
			}
			slider.value = (float)value;
		}

		/// <summary>
		/// The visible objects (under path) as a tree, two spaces a level, each with its texts,
		/// sprite, button state, slider value, last animator trigger and particle count.
		/// </summary>
		private static void Show(string path)
		{
			if (path.Length > 0)
			{
				GameObject root = Find(path);
				if (root != null)
				{
					Print(root, 0);
				}
				return;
			}
			foreach (GameObject gameObject in Engine.objects.ToArray())
			{
				if (gameObject.transform.parent == null && Visible(gameObject))
				{
					Print(gameObject, 0);
				}
			}
		}

		private static void Print(GameObject gameObject, int depth)
		{
			Output.WriteLine(new string(' ', depth * 2) + gameObject.name + Describe(gameObject));
			foreach (Transform child in gameObject.transform.children.ToArray())
			{
				if (Visible(child.gameObject))
				{
					Print(child.gameObject, depth + 1);
				}
			}
		}

		/// <summary>
		/// E.g. ` "Buy" sprite=Buy size=55x10 button=on slider=0.5 trigger=in particles=3`.
		/// </summary>
		private static string Describe(GameObject gameObject)
		{
			StringBuilder texts = new StringBuilder();
			StringBuilder sprites = new StringBuilder();
			StringBuilder states = new StringBuilder();
			StringBuilder triggers = new StringBuilder();
			StringBuilder particles = new StringBuilder();
			foreach (Component component in gameObject.components)
			{
				if (component.destroyed)
				{
					continue;
				}
				switch (component)
				{
					case TMP_Text text when text.enabled:
						texts.Append(" \"").Append((text.text ?? "").Replace("\r", "").Replace("\n", "\\n")).Append('"');
						break;
					case SpriteRenderer renderer when renderer.enabled && renderer.sprite != null:
						sprites.Append(" sprite=").Append(renderer.sprite.name);
						Vector3 spriteSize = renderer.sprite.bounds.size;
						if (renderer.sizeSet && (renderer.size.x != spriteSize.x || renderer.size.y != spriteSize.y))
						{
							sprites.Append(" size=").Append(Format(renderer.size.x)).Append('x').Append(Format(renderer.size.y));
						}
						break;
					case Image image when image.enabled:
						if (image.sprite != null)
						{
							sprites.Append(" sprite=").Append(image.sprite.name);
						}
						if (image.fillAmount != 1f)
						{
							sprites.Append(" fill=").Append(image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
						}
						break;
					case Button button:
						states.Append(" button=").Append(button.interactable ? "on" : "off");
						break;
					case Slider slider:
						states.Append(" slider=").Append(Format(slider.value));
						break;
					case Animator animator when animator.lastTrigger != null:
						triggers.Append(" trigger=").Append(animator.lastTrigger);
						break;
					case ParticleSystem system when system.particleCount > 0:
						particles.Append(" particles=").Append(system.particleCount);
						break;
				}
			}
			return texts.Append(sprites).Append(states).Append(triggers).Append(particles).ToString();
		}

		#endregion

		#region Helpers

		/// <summary>
		/// Active and none of it or its parents scaled to zero in x or y.
		/// </summary>
		private static bool Visible(GameObject gameObject)
		{
			if (gameObject.destroyed || !gameObject.inScene)
			{
				return false;
			}
			for (Transform current = gameObject.transform; current != null; current = current.parent)
			{
				if (!current.gameObject.activeSelf || current.localScale.x == 0f || current.localScale.y == 0f)
				{
					return false;
				}
			}
			return true;
		}

		private static bool IsActiveAndEnabled(Component component)
		{
			return Engine.IsFindable(component) && (!(component is Behaviour behaviour) || behaviour.enabled);
		}

		/// <summary>
		/// The names before the object's own name its ancestors' in order: directly its parent,
		/// grandparent and so on, or else any ancestors.
		/// </summary>
		private static bool Matches(GameObject gameObject, string[] names, bool direct)
		{
			int index = names.Length - 2;
			for (Transform current = gameObject.transform.parent; current != null && index >= 0; current = current.parent)
			{
				if (current.name == names[index])
				{
					index--;
				}
				else if (direct)
				{
					return false;
				}
			}
			return index < 0;
		}

		private static string PathOf(string arguments, string usage)
		{
			int space = arguments.LastIndexOf(' ');
			if (space < 0)
			{
				throw new FormatException("usage: " + usage);
			}
			return arguments.Substring(0, space).Trim();
		}

		private static double LastNumber(string arguments, string usage)
		{
			int space = arguments.LastIndexOf(' ');
			if (space < 0)
			{
				throw new FormatException("usage: " + usage);
			}
			return Number(arguments.Substring(space + 1));
		}

		private static double Number(string text)
		{
			if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double value))
			{
				throw new FormatException("not a number: " + text);
			}
			return value;
		}

		private static string Format(float value)
		{
			return value.ToString("0.##", CultureInfo.InvariantCulture);
		}

		#endregion
	}
}
