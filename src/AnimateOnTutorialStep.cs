/*
 * Fires an animator trigger once its tutorial step is done, subscribing in Awake through the
 * TutorialManager; a step already done at initialization uses the instant trigger instead.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

public class AnimateOnTutorialStep : GameBehavior
{
	[SerializeField] Animator ShowAnimator;
	[SerializeField] string AnimationTrigger;
	[SerializeField] TutorialStepEnum AnimateWhen;
	[SerializeField] string AnimationTriggerShowInstant = "showinstant";

	private void Awake()
	{
		Assert(AnimateWhen != TutorialStepEnum.COUNT && AnimateWhen != TutorialStepEnum.NONE,
			"Error: AnimateOnTutorialStep 'Animate When' Condition not set");

		SceneSingleton<TutorialManager>.Instance.SubscribeToStep(AnimateWhen, Initialize, Show);
	}

	private void Initialize(bool stepDone)
	{
		if(stepDone)
		{
			ShowAnimator.SetTrigger(AnimationTriggerShowInstant);
		}
	}

	/// <summary>
	/// False values are ignored, so nothing reverts the animation.
	/// </summary>
	private void Show(bool stepDone)
	{
		if(stepDone)
		{
			ShowAnimator.SetTrigger(AnimationTrigger);
		}
	}
}
