using System;

[Serializable]
public class HouseModel : SaveableModel
{
	public uint level;
}
