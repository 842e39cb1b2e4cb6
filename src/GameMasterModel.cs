using System;

[Serializable]
public class GameMasterModel : SaveableModel
{
	/// <summary>
	/// DateTime.ToBinary of the last save; 0 until the first save.
	/// </summary>
	public long timeStamp;
}
