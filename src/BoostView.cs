/*
 * Shows a boost's remaining time and its multiplier on two text labels. The global variant listens
 * to the boost manager, hides its labels and icon while no global boost is active, and shows them
 * again with fresh values once one is.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BoostView : GameBehavior
{
    [SerializeField] protected TextMeshPro LabelTimer = default;
    [SerializeField] protected TextMeshPro LabelMultipliator = default;

    public void SetTime(System.TimeSpan timeSpan)
    {
        AssertNotNull(LabelTimer);
        // Only hours, minutes and seconds are shown, so days are dropped: 1 day and 2 hours
        // displays as 02:00:00.
        LabelTimer.text = timeSpan.ToString(@"hh\:mm\:ss");
    }

    public void SetMultiplicator(double multiplicator)
    {
        AssertNotNull(LabelMultipliator);
        LabelMultipliator.text = "x" + multiplicator.ToString();
    }
}

public class GlobalBoostView : BoostView
{
    [SerializeField] private SpriteRenderer BoostIcon = default;
    [SerializeField] private TextMeshPro BoostLabel = default;

    private void Awake()
    {
        Singleton<BoostManager>.Instance.onBoostsChanged += EventWrapper.MakeSilencable(UpdateBoostViews);
        // The direct call fills the labels at once instead of waiting for the first event.
        UpdateBoostViews();
    }

    private void UpdateBoostViews()
    {
        float globalBoost = Singleton<BoostManager>.Instance.GetTotalGlobalBoostMultiplicator();
        System.TimeSpan time = Singleton<BoostManager>.Instance.GetShortestTimeOfGlobalBoosts();

        // The manager clamps the total to at least 1, so exactly 1 means no global boost is
        // active.
        if(globalBoost == 1.0f)
        {
            LabelTimer.enabled = false;
            LabelMultipliator.enabled = false;
            BoostIcon.enabled = false;
            BoostLabel.enabled = false;
            return;
        }

        // Everything is re-enabled only when both labels are hidden, which is the state left by
        // the no-boost branch.
        if(!LabelTimer.enabled && !LabelMultipliator.enabled)
        {
            LabelTimer.enabled = true;
            LabelMultipliator.enabled = true;
            BoostIcon.enabled = true;
            BoostLabel.enabled = true;
        }
        SetMultiplicator(globalBoost);
        SetTime(time);
    }
}
