/*
 * Serialized save state: blood and influence, each starting at zero.
 */
using System;

[Serializable]
public class PlayerInventoryModel : SaveableModel
{
	public Resource blood = new Resource(ResourceType.BLOOD, 0);
	public Resource influence = new Resource(ResourceType.INFLUENCE, 0);
}
