using System;
using System.Collections.Generic;

[Serializable]
public class ItemInventoryModel : SaveableModel
{
	/// <summary>
	/// Item hash code to the number owned.
	/// </summary>
	public Dictionary<int, int> items = new Dictionary<int, int>();
}
