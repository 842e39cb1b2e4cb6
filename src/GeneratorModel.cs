using System;

[Serializable]
public class GeneratorModel : SaveableModel
{
	public double totalProducers;
	public int currentLevel;
	public bool isUnlocked;
	public double productionTime;
}
