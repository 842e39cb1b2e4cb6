// Stand-in for Unity's static services: Screen, Time, Input, Debug, Application, AsyncOperation,
// UnityEngine.SceneManagement (SceneManager, Scene), UnityEngine.Analytics (AnalyticsEvent) and the
// LeanTween calls the game makes. Time is virtual and driven by the host's frames; messages go to
// the host's output.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width => 720;
		public static int height => 1280;
	}

	/// <summary>
	/// Each host frame lasts 0.05 s of game time (scaled by timeScale); a pause moves only the
	/// real time.
	/// </summary>
	public static class Time
	{
		internal const double cFrameLength = 0.05;
		internal static double gameTime;
		internal static double realTime;

		public static float timeScale { get; set; } = 1f;
		public static float deltaTime => (float)cFrameLength * timeScale;
		public static float time => (float)gameTime;
		public static float realtimeSinceStartup => (float)realTime;

		internal static void Reset()
		{
			gameTime = 0;
			realTime = 0;
			timeScale = 1f;
		}

		internal static void Advance()
		{
			gameTime += deltaTime;
			realTime += cFrameLength;
		}
	}

	public static class Input
	{
		/// <summary>
		/// Set by the host's swipe.
		/// </summary>
		public static Vector3 mousePosition { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Host.Output.WriteLine(message);
		}

		public static void Assert(bool condition)
		{
			if (!condition)
			{
				Host.AssertFailed("Assertion failed");
			}
		}

		public static void Assert(bool condition, string message)
		{
			if (!condition)
			{
				Host.AssertFailed("Assertion failed: " + message);
			}
		}
	}

	public static class Application
	{
		/// <summary>
		/// The save folder given to Host.Start.
		/// </summary>
		public static string persistentDataPath { get; internal set; } = "";

		public static void OpenURL(string url)
		{
			Host.Output.WriteLine("OpenURL: " + url);
		}
	}

	/// <summary>
	/// A scene loading in the background: progress rises 0.3 a frame up to 0.9, where it waits
	/// until allowSceneActivation; the scene then loads at the end of that frame and isDone is set.
	/// </summary>
	public class AsyncOperation
	{
		internal readonly string sceneName;

		internal AsyncOperation(string sceneName)
		{
			this.sceneName = sceneName;
		}

		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;

		internal bool ReadyToActivate => progress >= 0.9f && allowSceneActivation;

		internal void Tick()
		{
			progress = Math.Min(0.9f, progress + 0.3f);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal Scene(string name)
		{
			this.name = name;
		}

		public string name { get; }
	}

	public static class SceneManager
	{
		/// <summary>
		/// Loads at the end of the current frame, or at once when no frame is running.
		/// </summary>
		public static void LoadScene(string sceneName)
		{
			Engine.LoadScene(sceneName);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			return Engine.LoadSceneAsync(sceneName);
		}

		public static Scene GetActiveScene()
		{
			return new Scene(Engine.sceneName);
		}
	}
}

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult
	{
		Ok
	}

	public static class AnalyticsEvent
	{
		/// <summary>
		/// Prints the event, e.g. "Analytics: mission_completed missionNumber=1".
		/// </summary>
		public static AnalyticsResult Custom(string customEventName, IDictionary<string, object> eventData = null)
		{
			StringBuilder line = new StringBuilder("Analytics: " + customEventName);
			if (eventData != null)
			{
				foreach (KeyValuePair<string, object> entry in eventData)
				{
					line.Append(' ').Append(entry.Key).Append('=').Append(Convert.ToString(entry.Value, CultureInfo.InvariantCulture));
				}
			}
			Host.Output.WriteLine(line.ToString());
			return AnalyticsResult.Ok;
		}
	}
}

/// <summary>
/// Stand-in for the LeanTween calls the game makes; nothing is animated.
/// </summary>
public static class LeanTween
{
	/// <summary>
	/// Runs the action in the first frame at least delayTime of game time from now.
	/// </summary>
	public static void delayedCall(float delayTime, Action callback)
	{
		Engine.DelayedCall(delayTime, callback);
	}

	/// <summary>
	/// Sets the color of the object's SpriteRenderer at once.
	/// </summary>
	public static void color(GameObject gameObject, Color to, float time)
	{
		SpriteRenderer renderer = gameObject.GetComponent<SpriteRenderer>();
		if (renderer != null)
		{
			renderer.color = to;
		}
	}
}
