/*
 * Button for one seal that opens the seal popup when pressed and follows the seal's state. It is
 * enabled while the seal is active and unclaimed, locked while it is neither active nor claimed,
 * and neither once claimed.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SealView : GameBehavior
{
    [SerializeField] private SpriteButton SealButton = default;
    [SerializeField] private SpriteRenderer SealColor = default;
    [SerializeField] private SpriteRenderer SealNumber = default;

    Seal seal;

    public void Initialize(Seal seal)
    {
        this.seal = seal;
        SealNumber.sprite = seal.NumberSprite;
        SealButton.SetSprites(seal.SealColorSprite);

        seal.activated.onChange += (bool activated) => { UpdateButtonState(); };
        seal.onRewardClaimed += OnRewardClaimed;

        SealButton.onTrigger += () => SceneSingleton<PopupManager>.Instance.ShowPopup<PopupCryptSeals>().Initialize(seal);

        UpdateButtonState();
    }

    private void UpdateButtonState()
    {
        // An inactive, unclaimed seal is disabled and locked; a claimed seal is disabled but not
        // locked.
        SealButton.Enabled = !seal.rewardClaimed && seal.activated;
        SealButton.Locked = !seal.rewardClaimed && !seal.activated;
    }

    private void OnRewardClaimed()
    {
        UpdateButtonState();

        // A seal that unlocks an item slot announces it with a popup five seconds after the claim.
        if (seal.UnlocksItemSlot)
        {
            LeanTween.delayedCall(5.0f, () => SceneSingleton<PopupManager>.Instance.ShowPopup<PopupGeneric>().Initialize("New Item Slot!",
                 "Fantastic Master! <br> By unlocking this seal, our Servants can now use one more item!"));
        }
    }
}
