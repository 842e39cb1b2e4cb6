/*
 * Drives a uGUI Button for an IBuyable: Initialize routes clicks to Buy and re-checks
 * interactability whenever the player's inventory or the buyable changes. SetBought swaps in the
 * locked sprite, shows "Bought" with the currency icon hidden and sets the locked flag.
 * SetUnlocked restores the sprite state that Awake captured, so Awake must have run before it is
 * called.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyButtonUI : GameBehavior {
    // PURPSE: Control display and behavior of an upgrade button [UI]

    [SerializeField] private Button Button;
    [SerializeField] private PriceViewUI priceView;

    private IBuyable buyable;
    bool locked = false;
    private SpriteState unlockedSpriteState;
    private Sprite unlockedActiveSprite;


    private bool _interactable = true;
    public bool Interactable {
        get {
            return _interactable;
        }
        set {
            // Once SetBought has set locked, writes through this setter are ignored.
            if (locked) { return; }
            _interactable = value;
            Button.interactable = value;
        }
    }
    
    private void Awake()
    {
        unlockedSpriteState = Button.spriteState;
        unlockedActiveSprite = Button.image.sprite;
    }

    /// <summary>
    /// The button is interactable only when the inventory can afford the current price and the
    /// buyable reports itself buyable. This writes Button.interactable directly, so it does not
    /// consult locked or update _interactable.
    /// </summary>
    private void UpdateInteractable()
    {
        bool activate = Singleton<PlayerInventory>.Instance.CanAfford(buyable.GetPrice()) && buyable.IsBuyable();
        Button.interactable = activate;
    }

    public void SetBought(Sprite lockedSprite) {
        SpriteState ss = new SpriteState();
        ss.disabledSprite = lockedSprite;
        ss.pressedSprite = lockedSprite;
        Button.spriteState = ss;
        Button.image.sprite = lockedSprite;
        priceView.OverrideText("Bought", true);
        locked = true;
    }

    public void SetUnlocked()
    {
        Button.spriteState = unlockedSpriteState;
        Button.image.sprite = unlockedActiveSprite;
    }

    public void Initialize(IBuyable buyable) {
	   this.buyable = buyable;
	   priceView.Initialize(buyable);
        Button.onClick.AddListener(() =>
        {
            // buy process is handled by the parent through the IBuyable interface
            buyable.Buy();
        });
	   Singleton<PlayerInventory>.Instance.onInventoryChanged += EventWrapper.MakeSilencable(UpdateInteractable);
	   buyable.onBuyableChanged += EventWrapper.MakeSilencable(UpdateInteractable);
    }
}
