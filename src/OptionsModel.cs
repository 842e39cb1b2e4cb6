using System;

[Serializable]
public class OptionsModel : SaveableModel
{
	public bool musicEnabled = true;
}
