/*
 * Popup with four buttons that open external web pages through Application.OpenURL: Facebook and
 * Twitter pages, a bug report page and a feedback page.
 */
using UnityEngine;

public sealed class PopupBeta : Popup
{
    [SerializeField] private SpriteButton FacebookButton = default;
    [SerializeField] private SpriteButton TwitterButton = default;
    [SerializeField] private SpriteButton BugReportButton = default;
    [SerializeField] private SpriteButton FeedbackButton = default;

    /// <summary>
    /// Showing another popup closes this one.
    /// </summary>
    public override bool allowAutoClose => true;

    void Awake()
    {
        base.Awake();

        // Handlers are attached once in Awake and stay attached for the popup's lifetime.
        FacebookButton.onTrigger += OnFBButtonClick;
        TwitterButton.onTrigger += OnTwitterButtonClick;
        BugReportButton.onTrigger += OnBugReportButtonClick;
        FeedbackButton.onTrigger += OnFeedbackButtonClick;
    }

    public void OnFBButtonClick()
    {
        Application.OpenURL("https://www.facebook.com/ExampleGamePage/");
    }

    public void OnTwitterButtonClick()
    {
        Application.OpenURL("https://twitter.com/ExampleGame");
    }

    public void OnBugReportButtonClick()
    {
        Application.OpenURL("http://game.example/bug-reports");
    }

    public void OnFeedbackButtonClick()
    {
        Application.OpenURL("http://game.example/feedback");
    }
}
