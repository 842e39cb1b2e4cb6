/*
 * Debug popup for fast-forwarding time and resetting the game. The slider picks a span of up to
 * three days. One button adds everything produced over that span at full value, another adds it at
 * one fortieth.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public sealed class PopupDebug : Popup
{
    [SerializeField] private Slider SkipTimeSlider = default;
    [SerializeField] private TextMeshPro SkipTimeLabel = default;
    [SerializeField] private SpriteButton SkipTimeButton = default;
    [SerializeField] private SpriteButton SkipTimeButtonOffline = default;
    [SerializeField] private SpriteButton ResetGameButton = default;

    private TimeSpan skipTimeSpan;
    private TimeSpan maxTime = TimeSpan.FromDays(3);

    public override bool allowAutoClose => true;

    void Awake()
    {
        base.Awake();
        Subscribe();
        // Format is days:hours:minutes:seconds.
        SkipTimeLabel.text = TimeSpan.Zero.ToString(@"dd\:hh\:mm\:ss");
    }

    void Subscribe()
    {
        SkipTimeSlider.onValueChanged.AddListener(OnTimeSkipSliderChanged);
        SkipTimeButton.onTrigger += () => SkipTime(1d);
        // The 1/40 factor is applied to every resource amount before it is added.
        SkipTimeButtonOffline.onTrigger += () => SkipTime(1d / 40d);
        ResetGameButton.onTrigger += ResetGame;
    }

    private void OnTimeSkipSliderChanged(float value)
    {
        TimeSpan currentTimerSpan = GetSkipTime(value);
        SkipTimeLabel.text = currentTimerSpan.ToString(@"dd\:hh\:mm\:ss");
    }

    private TimeSpan GetSkipTime(float sliderValue)
    {
        sliderValue /= SkipTimeSlider.maxValue;
        // The fourth power gives fine control at the low end: the slider at half gives 0.0625 of
        // three days, which is 4.5 hours.
        return MathHelper.SecondsToTimeSpan(maxTime.TotalSeconds * Math.Pow(sliderValue, 4));
    }

    public void SkipTime(double multiplicator)
    {
        TimeSpan skipTimeSpan = GetSkipTime(SkipTimeSlider.value);

        // The list returned by FastForward is scaled in place and then added to the player's
        // inventory.
        List<Resource> resources = PanelManager.Instance.FastForward(skipTimeSpan.TotalSeconds);
        foreach (Resource resource in resources)
        {
            resource.Amount *= multiplicator;
        }
        PlayerInventory.Instance.AddResources(resources.ToArray());
    }

    public void ResetGame()
    {
        GameMaster.Instance.Reset();
    }
}
