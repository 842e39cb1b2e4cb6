using UnityEngine;

/// <summary>
/// Shown and hidden only through PopupManager, which keeps the stack; ExecuteShow and ExecuteHide
/// only drive the animation and the isShown flag.
/// </summary>
public abstract class Popup : GameBehavior
{
    protected Animator animator;
    private System.Action callback;
    protected bool isShown;

    private const string cAnimationShowTrigger = "in";
    private const string cAnimationHideTrigger = "out";

    //anything but the top most popup cannot be closed without closing the top most popup
    //for some popups it would be prefered to not close them this way, but they are than closable by other means
    //and to intuitiv for the player to close them this way
    public abstract bool allowAutoClose { get; }

    protected void Awake()
    {
        animator = GetComponentAndAssert<Animator>();
    }

    public virtual void Close()
    {
        if (!isShown)
        {
            return;
        }

        // Must run first: the manager asserts this popup is on top of the stack before popping it.
        PopupManager.Instance.ClosePopup(this);
        
        // Cleared after invoking, so a callback runs at most once per Show.
        callback?.Invoke();
        callback = null;
    }

    public virtual void Show(System.Action callback)
    {
        this.callback = callback;
        Show();
    }

    public virtual void Show()
    {
        PopupManager.Instance.ShowPopup(this);
    }

    public virtual void ExecuteShow()
    {
        // Guard so re-showing a popup that is already visible does not fire the "in" trigger
        // again.
        if (isShown)
        {
            return;
        }

        animator.SetTrigger(cAnimationShowTrigger);
        isShown = true;
    }

    public virtual void ExecuteHide()
    {
        if (!isShown)
        {
            return;
        }

        animator.SetTrigger(cAnimationHideTrigger);
        isShown = false;
    }
}
