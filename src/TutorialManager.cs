using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Inspector data for one tutorial screen: what triggers it, what dismisses it, and how its guide
/// is placed.
/// </summary>
[Serializable]
public class TutorialScreenConfig
{
	[SerializeField] public TutorialView TutorialScreenPrefab;
	[SerializeField] public string TutorialText;
	[SerializeField] public Condition ShowCondition;
	[SerializeField] public Condition HideCondition;
	[SerializeField] public Vector3 HandPosition;
	[SerializeField] public Vector3 ArrowPosition;
	[SerializeField] public float ArrowRotation;
	[SerializeField] public string HandAnimationTrigger;
	/// <summary>
	/// Step marked done when this screen appears; NONE marks nothing and COUNT is rejected by
	/// assertion.
	/// </summary>
	[SerializeField] public TutorialStepEnum triggerTutorialStep;
	[SerializeField] public ScreenAlignment ScreenAlignment;
}

[CreateAssetMenu(fileName = "TutorialScreenConfigList", menuName = "ScriptConfigurations/Tutorial/TutorialScreenConfigList", order = 1)]
public class TutorialScreenConfigList: ScriptableObject
{	
	[SerializeField] TutorialScreenConfig[] TutorialScreenConfigs;

	public int Count
	{
		get
		{
			return TutorialScreenConfigs.Length;
		}
	}

	public TutorialScreenConfig this[int key]
	{
		get	{
			return TutorialScreenConfigs[key];
		}
		set	{
			TutorialScreenConfigs[key] = value;
		}
	}
}

/// <summary>
/// Runs tutorial screens one at a time in config order, persisting the screen index and step flags.
/// </summary>
public class TutorialManager : SceneSingleton<TutorialManager>, ISaveable<TutorialModel>
{
	// Tutorial Config
	[SerializeField] TutorialScreenConfigList TutorialScreenConfigs;
	[SerializeField] SpriteButton ContinueButton;
	public System.Action onContinueClick;

	int currentScreenNumber;
	TutorialView currentScreenView;

	// Tutorial States
	Dictionary<TutorialStepEnum, Observable<bool>> tutorialSteps = new Dictionary<TutorialStepEnum, Observable<bool>>();

	public TutorialModel model
	{
		get
		{
			TutorialModel result = new TutorialModel();
			result.currentScreen = currentScreenNumber;
			
			// Each step enum value is used as its index, so the array holds one entry for every
			// step before COUNT.
			bool[] tutorialStepsComplete = new bool[(int)TutorialStepEnum.COUNT];
			foreach(var step in tutorialSteps)
			{
				tutorialStepsComplete[(int)step.Key] = step.Value.value;
			}

			result.tutorialSteps = tutorialStepsComplete;

			return result;
		}

		private set
		{
			// Tutorial
			currentScreenNumber = value.currentScreen;
			
			// Steps no subscriber has asked for yet are created here so later subscribers still
			// receive the loaded state.
			for(int i = 0; i < value.tutorialSteps.Length; i++)
			{
				var step = (TutorialStepEnum)i;
				if(!tutorialSteps.ContainsKey(step))
					{ tutorialSteps.Add(step, new Observable<bool>()); }
				
				tutorialSteps[step].Initialize(value.tutorialSteps[i]);
			}
		}
	}

	/// <summary>
	/// Always true for this saveable; its effect lies in SaveHelper.
	/// </summary>
	public bool isChangeResistant
	{
		get
		{
			return true;
		}
	}

	public void LoadAndInitialize(bool skipTutorial)
	{
		// We want to make sure there are no clicks before the tutorial screen
		// is shown. So we lock the continue button by default.
		SetContinueButtonEnabled(false);

		// Loading through the model setter initializes every saved step observable before any
		// screen starts.
		model = SaveHelper.Load(this);
		// An index at or past the screen count means the tutorial has finished, because the final
		// hide step moves it one past the end.
		if(skipTutorial || currentScreenNumber >= TutorialScreenConfigs.Count)
		{
			// If the tutorial was already completed or SKIP_TUTORIAL is set,
			// we need to initialize all observables with true, simply passsing
			// them through.
			for(int i = 0; i < (int)TutorialStepEnum.COUNT; i++)
			{
				var step = (TutorialStepEnum)i;
				if(tutorialSteps.ContainsKey(step))
				{
					tutorialSteps[step].Initialize(true);
				}
			}
			return;
		}

		// Wraps the callback in a lambda so conditions can replace onContinueClick without
		// rewiring the button.
		ContinueButton.onTrigger += () => { onContinueClick(); };
		InitializeCurrentScreen();
	}

	/// <summary>
	/// Creates the step on demand, so components whose Awake runs before loading still receive the
	/// initialize notification.
	/// </summary>
	public void SubscribeToStep(TutorialStepEnum step, System.Action<bool> initialization, System.Action<bool> change)
	{
		if(!tutorialSteps.ContainsKey(step))
		{
			tutorialSteps.Add(step, new Observable<bool>());
		}
		tutorialSteps[step].onInitialize += initialization;
		tutorialSteps[step].onChange += change;
	}

	public string GetSaveFileName()
	{
		return "Tutorial";
	}

	public void SetContinueButtonEnabled(bool enabled)
	{
		ContinueButton.gameObject.SetActive(enabled);
	}

	void InitializeCurrentScreen()
	{
		// Only the show condition starts now; the hide condition starts once the screen is
		// actually shown.
		TutorialScreenConfig tutorialScreenConfig = TutorialScreenConfigs[currentScreenNumber];
		
		// Callbacks are bound before Initialize because some show conditions complete during
		// Initialize.
		tutorialScreenConfig.ShowCondition.SetOnConditionReached(ShowConditionReached);
		tutorialScreenConfig.HideCondition.SetOnConditionReached(HideConditionReached);
		
		tutorialScreenConfig.ShowCondition.Initialize();
	}

	void ShowConditionReached()
	{
		TutorialScreenConfig config = TutorialScreenConfigs[currentScreenNumber];
		TutorialStepEnum triggeringTutorialStep = config.triggerTutorialStep;

		// Popups and dragging stay off while a screen is visible so the player cannot leave the
		// guided flow.
		SceneSingleton<PopupManager>.Instance.DisablePopups();
		SceneSingleton<DragController>.Instance.IsEnabled = false;

		// Mark the current step as true
		Assert(triggeringTutorialStep != TutorialStepEnum.COUNT);

		if(triggeringTutorialStep != TutorialStepEnum.NONE)
		{
			tutorialSteps[triggeringTutorialStep].Assign(true);
		}
		
		// Show Tutorial View
		currentScreenView = UnityEngine.Object.Instantiate(config.TutorialScreenPrefab, transform);
		currentScreenView.Initialize(config);
		currentScreenView.Show();

		// Started once the view exists, so a hide condition already met destroys the shown view.
		config.HideCondition.Initialize();
	}

	/// <summary>
	/// Destroys the current screen, then either ends the tutorial or moves on to the next screen,
	/// saving in both cases.
	/// </summary>
	void HideConditionReached()
	{
		UnityEngine.Object.Destroy(currentScreenView.gameObject);
		currentScreenView = null;
		
		// If we're already at the end of the tutorial, we want to make sure
		// to reenable ui and drag functionalities.
		if(currentScreenNumber + 1 >= TutorialScreenConfigs.Count)
		{
			SceneSingleton<PopupManager>.Instance.EnablePopups();
			SceneSingleton<DragController>.Instance.IsEnabled = true;
			SetContinueButtonEnabled(false);

			// We need to set the currentScreenNumber to hide, so that when we
			// load again, it will be set to the number of observables (which
			// will be true).
			currentScreenNumber++;
			SaveHelper.Save(this);
			return;
		}

		// A screen that follows immediately keeps popups and dragging disabled, so nothing can
		// interrupt between the two screens.
		if(!(TutorialScreenConfigs[currentScreenNumber + 1].ShowCondition is ConditionTutorialPreviousScreenClosed))
		{
			SceneSingleton<PopupManager>.Instance.EnablePopups();
			SceneSingleton<DragController>.Instance.IsEnabled = true;
		}

		currentScreenNumber += 1;
		// The index is saved after the next screen begins, so any screen it shows at once is
		// recorded under the new index.
		InitializeCurrentScreen();
		SaveHelper.Save(this);
	}
}
