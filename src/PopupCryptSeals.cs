/*
 * Popup for one seal, showing its name, colour, sacrifice text and sprites, with an unlock button
 * that claims the seal's reward. Initialize subscribes to the button and to the seal's completion,
 * and ExecuteHide removes both handlers, so handlers from one showing do not stay attached after
 * it closes.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PopupCryptSeals : Popup
{
    [SerializeField] private TextMeshPro NameLabel = default;
    [SerializeField] private TextMeshPro DescriptionLabel = default;
    [SerializeField] private SpriteButton UnlockButton = default;
    [SerializeField] private SpriteRenderer Seal = default;
    [SerializeField] private SpriteRenderer SealNumber = default;

    private Seal seal;

    public override bool allowAutoClose => true;

    public void Initialize(Seal seal)
    {
        this.seal = seal;
        NameLabel.text = seal.Name;
        NameLabel.color = seal.Color;
        DescriptionLabel.text = seal.SacrificeText;
        this.Seal.sprite = seal.SealColorSprite;
        SealNumber.sprite = seal.NumberSprite;

        // Starts disabled; it follows completion changes and is enabled at once for an already
        // completed, unclaimed seal.
        UnlockButton.Enabled = false;

        UnlockButton.onTrigger += ClaimReward;

        // The subscription keeps the button in step if the seal completes while the popup is open.
        seal.isCompleted.onChange += OnCompleted;
        if (seal.isCompleted && !seal.rewardClaimed)
        {
            OnCompleted(true);
        }
    }

    public override void ExecuteHide()
    {
        base.ExecuteHide();
        seal.isCompleted.onChange -= OnCompleted;
        UnlockButton.onTrigger -= ClaimReward;
    }

    private void OnCompleted(bool completed)
    {
        UnlockButton.Enabled = completed;
    }

    private void ClaimReward()
    {
        // Claiming is valid only for a completed seal whose reward has not been taken.
        Assert(seal.isCompleted && !seal.rewardClaimed);

        // The requirements are sacrificed first. The reward itself is granted through the callback
        // handed to the mission-complete popup.
        seal.SacrificeRequirement();

        PopupMissionComplete popupMissionCompleted = SceneSingleton<PopupManager>.Instance.ShowPopup<PopupMissionComplete>(() => seal.GainReward());
        popupMissionCompleted.Initialize(seal);
    }
}
