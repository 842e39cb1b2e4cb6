using System;

/// <summary>
/// Base of every save model; SaveHelper records whether the saveable was change resistant, so that
/// WipeAllSaves can keep those files.
/// </summary>
[Serializable]
public class SaveableModel
{
	public bool isChangeResistant;
}
