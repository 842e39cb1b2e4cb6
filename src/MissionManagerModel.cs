using System;
using System.Collections.Generic;

[Serializable]
public class MissionManagerModel : SaveableModel
{
	/// <summary>
	/// Mission hash code to whether its reward was claimed.
	/// </summary>
	public Dictionary<int, bool> missionStates = new Dictionary<int, bool>();
}
