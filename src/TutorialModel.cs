using System;

[Serializable]
public class TutorialModel : SaveableModel
{
	public int currentScreen;

	/// <summary>
	/// One entry for each TutorialStepEnum value before COUNT.
	/// </summary>
	public bool[] tutorialSteps = new bool[(int)TutorialStepEnum.COUNT];
}
