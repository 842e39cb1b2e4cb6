/*
 * Editor asset holding an ordered array of missions; Count and the indexer read and write that
 * array directly.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "MissionList", menuName = "ScriptConfigurations/Missions/MissionList", order = 1)]
public class MissionList : ScriptableObject {
	public Mission[] missions;

	public int Count { get { return missions.Length; } }

	public Mission this[int key] {
		get { return missions[key]; }
		set { missions[key] = value; }
	}
}
