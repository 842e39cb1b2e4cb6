using System;
using System.Collections.Generic;

[Serializable]
public class SealManagerModel : SaveableModel
{
	/// <summary>
	/// Seal hash code to whether its reward was claimed.
	/// </summary>
	public Dictionary<int, bool> sealRewardsClaimed = new Dictionary<int, bool>();
}
