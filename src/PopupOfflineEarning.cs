/*
 * Shows offline blood and influence earnings, both plain and doubled, and reports the player's
 * choice through a callback. Plain collect closes the popup and reports false. The double option
 * closes it, opens the advertisement popup, and reports true only when that popup closes. Other
 * popups cannot push this one aside while it is shown.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public sealed class PopupOfflineEarning : Popup
{
    private OnOfflineEarningsCollectButtonClick callback;

    [SerializeField] private SpriteButton CollectButton = default;
    [SerializeField] private SpriteButton CollectX2Button = default;
    [SerializeField] private TextMeshPro BloodLabel = default;
    [SerializeField] private TextMeshPro InfluenceLabel = default;
    [SerializeField] private TextMeshPro Bloodx2Label = default;
    [SerializeField] private TextMeshPro Influencex2Label = default;

    public override bool allowAutoClose => false;

    public delegate void OnOfflineEarningsCollectButtonClick(bool watchedAd);

    void Awake()
    {
        base.Awake();
        AssertNotNull(CollectButton);
        AssertNotNull(CollectX2Button);
        AssertNotNull(BloodLabel);
        AssertNotNull(InfluenceLabel);
        AssertNotNull(Bloodx2Label);
        AssertNotNull(Influencex2Label);

        Subscribe();
    }

    private void Subscribe()
    {
        CollectButton.onTrigger += OnCollectButtonClicked;
        CollectX2Button.onTrigger += OnX2ButtonClicked;
    }

    public void Initialize(Resource blood, Resource influence, OnOfflineEarningsCollectButtonClick callback)
    {
        // Blood must be the first argument and influence the second.
        Assert(blood.Type == ResourceType.BLOOD && influence.Type == ResourceType.INFLUENCE);

        BloodLabel.text = blood.ToString();
        InfluenceLabel.text = influence.ToString();
        // Doubled amounts come from the Resource multiplication operator.
        Bloodx2Label.text = (blood * 2).ToString();
        Influencex2Label.text = (influence * 2).ToString();
        this.callback = callback;
    }

    void OnCollectButtonClicked()
    {
        // Closing first removes this popup from the stack before the callback runs.
        Close();
        callback(false);
    }

    void OnX2ButtonClicked()
    {
        Close();
        // This works only because Close has already popped this popup; while it was on top, the
        // manager would have ignored the request. The lambda runs when the advertisement popup
        // closes after its timer.
        PopupManager.Instance.ShowPopup<PopupAdvertisment>(() => callback(true));
    }
}
