/*
 * Intro popup that closes only through its accept button, because other popups cannot push it
 * aside. It plays a fly-in animation on a second animator each time it actually appears.
 */
using UnityEngine;
using UnityEngine.UI;

public sealed class PopupGameIntro : Popup
{
    private const string cPotatoFlyInTrigger = "flyin";

    [SerializeField] private Button AcceptButton = default;
    [SerializeField] private Animator PotatoAnimator = default;

    public override bool allowAutoClose => false;

    void Awake()
    {
        base.Awake();
        AssertNotNull(AcceptButton);
        AssertNotNull(PotatoAnimator);

        // Close goes through PopupManager, which pops this popup and reveals whatever lies
        // beneath.
        AcceptButton.onClick.AddListener(Close);
    }

    public override void ExecuteShow()
    {
        // Returning early keeps the fly-in trigger from firing when the popup is already visible.
        if (isShown)
        {
            return;
        }

        base.ExecuteShow();

        PotatoAnimator.SetTrigger(cPotatoFlyInTrigger);
    }
}
