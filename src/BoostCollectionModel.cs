using System;
using System.Collections.Generic;

[Serializable]
public class BoostCollectionModel : SaveableModel
{
	/// <summary>
	/// The running boost first, then the queued ones.
	/// </summary>
	public List<Boost> boosts = new List<Boost>();
}
