/*
 * Owns every Popup child and keeps a stack of requested popups, only the top of which is visible.
 * Showing a popup hides the current top and pops it if it allows auto close; a top that does not
 * allow auto close makes the request do nothing. Closing pops the top and reveals the popup
 * beneath. A dimmed background and a raycast-blocking object follow whether any popup is shown.
 * DisablePopups hides the top, dropping it from the stack if it allows auto close, and
 * EnablePopups shows the top again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public sealed class PopupManager : SceneSingleton<PopupManager>
{
    [SerializeField] private Animator BackgroundAnimator = default;
    [SerializeField] private SpriteRenderer Background = default;
    [SerializeField] private GameObject RaycastCatcher = default;
    
    private Popup[] popups;
    private Stack<Popup> showPopupStack;
    bool backgroundShown = false;
    bool popupsEnabled = true;
    private const float cBackgroundShowAlpha = 0.75f;
    private const float cBackgroundShowSpeed = 0.5f;
    public Action<Popup> onPopupShown;
    public Action<Popup> onPopupClosed;

    private void Awake()
    {
        AssertNotNull(Background);

        // Collected once in Awake; with the default overload, popups under inactive objects at
        // that point are not included.
        popups = GetComponentsInChildren<Popup>();
        RaycastCatcher.SetActive(false);
        showPopupStack = new Stack<Popup>();
    }

    public void DisablePopups()
    {
        popupsEnabled = false;
        HideActivePopup();
    }

    public void EnablePopups()
    {
        popupsEnabled = true;
        ShowActivePopup();
    }

    /// <summary>
    /// The first child popup of type T is the one that is shown.
    /// </summary>
    public T ShowPopup<T>(Action callback = null ) where T : Popup
    {
        foreach (Popup popup in popups)
        {
            if (popup is T)
            {
                popup.Show(callback);
                return popup as T;
            }
        }

        Assert(false, "tried to show popup thats not a child of popupManager");
        return null;
    }

    public void ClosePopup<T>( ) where T : Popup 
    {
        foreach (Popup popup in popups)
        {
            if (popup is T)
            {
                popup.Close();
                return;
            }
        }

        Assert(false, "tried to hide popup thats not a child of popupManager");
    }

    public void ShowPopup(Popup popup)
    {
        // Duplicate requests, or requests made while a non-auto-close popup is on top, are dropped
        // without any signal.
        if (showPopupStack.Contains(popup) || (showPopupStack.Count > 0 && !showPopupStack.Peek().allowAutoClose))
        {
            return;
        }

        // Example: with auto-close A on top, showing B hides and pops A, leaving just B on the
        // stack.
        HideActivePopup();
        showPopupStack.Push(popup);

        // While popups are disabled the request is still pushed and appears on EnablePopups.
        if (popupsEnabled)
        {
            ShowActivePopup();
        }
    }

    public void ClosePopup(Popup popup)
    {
        // Only the top popup is ever shown, and Popup.Close calls this only while shown, so the
        // popup being closed is expected on top.
        Assert(showPopupStack.Peek() == popup);

        popup.ExecuteHide();

        showPopupStack.Pop();
        // Raised after the pop, so GetActivePopup inside handlers returns the next popup.
        onPopupClosed?.Invoke(popup);

        ShowActivePopup();
    }

    public Popup GetActivePopup()
    {
        if (showPopupStack.Count > 0)
        {
            return showPopupStack.Peek();
        }

        return null;
    }

    private void UpdateBackground()
    {
        var popupCount = showPopupStack.Count;
        // While popups are disabled the hide trigger fires on every update, even if the background
        // is already hidden.
        if ((popupCount == 0 && backgroundShown) || !popupsEnabled)
        {
            BackgroundAnimator.SetTrigger("hide");
            backgroundShown = false;
        }
        else if (popupCount > 0 && !backgroundShown && popupsEnabled)
        {
            BackgroundAnimator.SetTrigger("show");
            backgroundShown = true;
        }
        // The raycast catcher is active exactly while the background is shown, blocking input to
        // everything below.
        RaycastCatcher.SetActive(backgroundShown);
    }

    private void HideActivePopup()
    {
        if (showPopupStack.Count > 0)
        {
            Popup popup = showPopupStack.Peek();
            popup.ExecuteHide();

            if (popup.allowAutoClose)
            {
                showPopupStack.Pop();
            }
        }
        UpdateBackground();
    }

    private void ShowActivePopup()
    {
        if (showPopupStack.Count > 0)
        {
            showPopupStack.Peek().ExecuteShow();
            onPopupShown?.Invoke(showPopupStack.Peek());
        }
        UpdateBackground();
    }
}
