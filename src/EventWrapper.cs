using System;
using System.Collections.Generic;

/// <summary>
/// Holds back view updates while the game loads: a silencable handler raised during loading is
/// queued once and runs when TriggerEvents ends the loading.
/// </summary>
public static class EventWrapper
{
	private static bool isSilenced = true;
	private static List<Action> queuedHandlers = new List<Action>();

	public static Action MakeSilencable(Action handler)
	{
		return () =>
		{
			if (!isSilenced)
			{
				handler();
			}
			else if (!queuedHandlers.Contains(handler))
			{
				queuedHandlers.Add(handler);
			}
		};
	}

	public static void TriggerEvents()
	{
		isSilenced = false;
		List<Action> handlers = queuedHandlers;
		queuedHandlers = new List<Action>();
		foreach (Action handler in handlers)
		{
			handler();
		}
	}

	public static void Reset()
	{
		isSilenced = true;
		queuedHandlers.Clear();
	}
}
