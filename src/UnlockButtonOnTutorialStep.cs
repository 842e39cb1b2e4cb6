using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

/// <summary>
/// Keeps a button locked until its tutorial step is done, subscribing in Awake through the
/// TutorialManager.
/// </summary>
public class UnlockButtonOnTutorialStep : GameBehavior
{
	[SerializeField] SpriteButton ButtonToUnlock;
	[SerializeField] TutorialStepEnum UnlockWhen;

	private void Awake()
	{
		Assert(UnlockWhen != TutorialStepEnum.COUNT && UnlockWhen != TutorialStepEnum.NONE,
			"Error: UnlockButtonOnTutorialStep 'Unlock When' Condition not set");

		SceneSingleton<TutorialManager>.Instance.SubscribeToStep(UnlockWhen, Initialize, Show);
	}

	private void Initialize(bool stepDone)
	{
		ButtonToUnlock.Locked = !stepDone;
	}

	private void Show(bool stepDone)
	{
		// Unlike Initialize, which sets the lock both ways, a change only unlocks and never
		// relocks.
		if(stepDone)
		{
			ButtonToUnlock.Locked = false;
		}
	}
}
