using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

[Serializable]
public class PriceViewUI : GameBehavior
{
    // Purpose : Refelects the resource view for the UI

    public Image CurrencySpriteImage;
    [SerializeField]
    private TextMeshProUGUI PriceLabel;

    private IBuyable buyable;
    private string overrideText = string.Empty;

    /// <summary>
    /// Like PriceView, the label is filled immediately and again on every price change.
    /// </summary>
    public void Initialize(IBuyable buyable)
    {
        // Purpose: Setup components and subscribe to event
        this.buyable = buyable;
        Sprite icon = SceneSingleton<ViewHelper>.Instance.GetResourceIcon(buyable.GetResourceType());
        CurrencySpriteImage.sprite = icon;

        buyable.onPriceChanged += EventWrapper.MakeSilencable(OnPriceChanged);
        OnPriceChanged();
    }

    /// <summary>
    /// While overrideText is non-empty, later price changes keep showing this text instead of the
    /// price.
    /// </summary>
    public void OverrideText(string text, bool hideIcon)
    {
        // Purpose: Allow overriding displayed text e.g. when bought, hide, or otherwise
        overrideText = text;
        PriceLabel.text = overrideText;
        // Passing false for hideIcon resets the icon to opaque white.
        CurrencySpriteImage.color = hideIcon ? Color.clear : Color.white;
    }

    private void Awake()
    {
        // PURPOSE: Assert all componentes are not null
        AssertNotNull(CurrencySpriteImage);
        AssertNotNull(PriceLabel);
    }

    private void OnPriceChanged()
    {
        // Purpose: Update the displayed Text
        PriceLabel.text = overrideText != string.Empty ? overrideText : buyable.GetPrice().ToString();
    }
}
