/*
 * Sends Unity Analytics custom events: Initialize must run once MissionManager is in the scene,
 * after which each completed mission reports the count of completed missions.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class TrackingManager : Singleton<TrackingManager>
{
	public void Initialize()
	{
		SceneSingleton<MissionManager>.Instance.onMissionComplete += OnMissionComplete;
	}
	
	public void OnMissionComplete(Mission mission)
	{
		int missionNumber = SceneSingleton<MissionManager>.Instance.GetNumberOfMissionsCompleted();
		string eventKey = "mission_completed";
		Dictionary<string, object> eventValues = new Dictionary<string, object> ();
		eventValues.Add ("missionNumber", missionNumber);
		AnalyticsEvent.Custom (eventKey, eventValues);
	}

	/// <summary>
	/// Not hooked up by Initialize; a caller must invoke it when the game ends.
	/// </summary>
	public void OnGameComplete()
	{
		string eventKey = "game_completed";
		Dictionary<string, object> eventValues = new Dictionary<string, object> ();
		eventValues.Add ("game_completed", true);
		AnalyticsEvent.Custom (eventKey, eventValues);
	}
}
