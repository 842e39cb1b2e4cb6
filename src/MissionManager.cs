/*
 * Owns the scene's mission list, restores from saved data which rewards were claimed, and starts
 * each mission whose reward is still open. Each started mission reports completion through
 * onMissionComplete and claims through onMissionRewardClaimed. Both paths save the claimed flags,
 * keyed by mission hash. Listeners subscribe to these events and to onInitialize, which fires once
 * loading is done.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MissionManager : SceneSingleton<MissionManager>, ISaveable<MissionManagerModel> {
	[SerializeField] MissionList Missions;

	public event Action<Mission> onMissionComplete;
	public event Action<Mission> onMissionRewardClaimed;
	public event Action onInitialize;

	public MissionManagerModel model { get; private set; }

	public bool isChangeResistant { get { return false; } }

	public void LoadAndInitialize() {
		model = SaveHelper.Load<MissionManagerModel>(this);

		// Missions are initialized before any hash is taken, because a mission's hash comes from
		// its description, which can rely on state set during Initialize.
		for (int id = 0; id < Missions.Count; id++) {
			Missions[id].Initialize();
		}

		for (int id = 0; id < Missions.Count; id++) {
			// Missions that are new since the last save get an unclaimed entry, so the lookup
			// below always finds its key.
			if (!model.missionStates.ContainsKey(Missions[id].GetHashCode())) {
				model.missionStates.Add(Missions[id].GetHashCode(), false);
			}
			Missions[id].rewardClaimed = model.missionStates[Missions[id].GetHashCode()];
		}

		StartMissions();

		if (onInitialize != null) { onInitialize(); }
	}

	void Save(Mission mission) {
		model.missionStates[mission.GetHashCode()] = mission.rewardClaimed;
		SaveHelper.Save<MissionManagerModel>(this);
	}

	public void StartMissions() {
		AssertNotNull(Missions);
		Assert((Missions.Count > 0));

		for (int id = 0; id < Missions.Count; id++) {
			Mission mission = Missions[id];
			if (!mission.rewardClaimed) {
				mission.Start();
				// Reports only a change to complete, and saves on every change.
				mission.isCompleted.onChange += (bool isCompleted) => {
					if (isCompleted && onMissionComplete != null) { onMissionComplete(mission); }
					Save(mission);
				};
				// Mission.End clears onRewardClaimed after a claim, which drops this handler.
				// Missions already claimed at load are never started or subscribed.
				mission.onRewardClaimed += () => {
					if (onMissionRewardClaimed != null) { onMissionRewardClaimed(mission); }
					Save(mission);
				};
			}
		}
	}

	public int GetNumberOfMissionsCompleted() {
		int numberOfMissionsCompleted = 0;

		for (int id = 0; id < Missions.Count; id++) {
			if (Missions[id].isCompleted) {
				numberOfMissionsCompleted++;
			}
		}

		return numberOfMissionsCompleted;
	}

	public List<Mission> GetMissionsWithUnclaimedReward() {
		List<Mission> missions = new List<Mission>();

		// This includes missions that are still incomplete; unlike UnclaimedRewardExists, it does
		// not check completion.
		for (int id = 0; id < Missions.Count; id++) {
			if (!Missions[id].rewardClaimed) {
				missions.Add(Missions[id]);
			}
		}

		return missions;
	}

	public bool UnclaimedRewardExists() {
		for (int id = 0; id < Missions.Count; id++) {
			if (Missions[id].isCompleted && !Missions[id].rewardClaimed) {
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Stops every mission's requirement tracking; claimed flags and saved states are left as they
	/// are.
	/// </summary>
	public void ResetGame() {
		for (int id = 0; id < Missions.Count; id++) {
			Missions[id].End();
		}
	}

	public MissionList GetMissions() {
		return Missions;
	}

	public string GetSaveFileName() {
		return "MissionManager";
	}
}
