/*
 * A timed popup that other popups cannot push aside. A Timer advanced in Update counts down
 * DurationInSeconds, the label shows the remaining time as mm:ss, and the popup closes itself when
 * the timer completes a cycle.
 */
using System;
using TMPro;
using UnityEngine;

public sealed class PopupAdvertisment : Popup
{
    [SerializeField] private int DurationInSeconds = default;
    [SerializeField] private TextMeshPro TimerLabel = default;

    private Timer timer;
    private TimeSpan duration;

    public override bool allowAutoClose => false;

    void Awake()
    {
        base.Awake();

        AssertNotNull(TimerLabel);
        Assert(DurationInSeconds > 0);

        duration = new TimeSpan(0, 0, DurationInSeconds);
        timer = new Timer(DurationInSeconds);
        // On completion the timer is stopped and reset, so the next Show starts from the full
        // duration.
        timer.onCycleComplete += delegate (double restTime)
        {
            timer.IsActive = false;
            timer.CurrentTime = 0d;
            Close();
        };
    }

    public override void Show()
    {
        base.Show();
        timer.IsActive = true;
    }

    private void Update()
    {
        if (!timer.IsActive)
        {
            return;
        }

        timer.Forward(Time.deltaTime);
        TimeSpan left = duration - timer.GetCurrentTimeSpan();
        // Example: with 30 s total and 12.5 s elapsed, 17.5 s remain and the label shows 00:17.
        TimerLabel.text = left.ToString("mm\\:ss");
    }
}
