using System;
using System.Collections.Generic;

[Serializable]
public class MerchantModel : SaveableModel
{
	/// <summary>
	/// Item hash code to the number bought at the merchant.
	/// </summary>
	public Dictionary<int, int> numberOfBoughtItems = new Dictionary<int, int>();
}
