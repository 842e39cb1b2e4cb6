/*
 * Defines a purchasable item asset whose price depends on how many times the merchant has sold it.
 * Buy charges the player the current price, adds the item to the item inventory, then raises the
 * purchase, price and buyability events so listeners can refresh. GetPrice recomputes the price on
 * every call. Equality requires both the base check and matching hashes, and the hash is cached
 * from Name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
[CreateAssetMenu(fileName = "Item", menuName = "ScriptConfigurations/Item", order = 1)]
public class Item : ScriptableObject, IBuyable
{
    public string Name;
    public string Description;
    public Sprite Icon;
    public Sprite SmallIcon;
    public Resource Price;
    public IncreaseCalculator PriceIncreaseCalculator;
    public bool PurchaseableAtMerchant = true;

    [Space]
    public ItemProperties Properties;
    /// <summary>
    /// These events are not serialized, so subscribers never persist in the asset. ClearEvents
    /// drops them all.
    /// </summary>
    [field: NonSerialized] public event Action onPriceChanged;
    [field: NonSerialized] public event Action onBuyableChanged;
    [field: NonSerialized] public event Action<Item> onPurchase;
    /// <summary>
    /// Zero marks the hash as not yet computed, so it is rebuilt lazily after loading.
    /// </summary>
    [NonSerialized] private int hashCode;

    public void Buy()
    {
        Singleton<PlayerInventory>.Instance.SubtractResource(GetPrice());
        Singleton<ItemInventory>.Instance.AddItem(this);
        onPurchase(this);
        onPriceChanged();
        onBuyableChanged();
    }

    public ResourceType GetResourceType()
    {
        return Price.Type;
    }

    public Resource GetPrice()
    {
        int purchaseAmount = SceneSingleton<Merchant>.Instance.GetNumberOfItemPurchased(this);
        // The calculator gets the merchant's purchase count and the base amount, and the resource
        // type stays unchanged.
        double calculatedPrice = PriceIncreaseCalculator.CalculateOverrideBaseValue(purchaseAmount, Price.Amount);

        return new Resource(Price.Type, calculatedPrice);
    }

    public string GetPropertyDescription()
    {
        return Properties.ToString();
    }

    public override bool Equals(object obj)
    {
        Item other = obj as Item;
        return other != null
            && base.Equals(obj)
            && GetHashCode() == other.GetHashCode();
    }

    public override int GetHashCode()
    {
        if (hashCode == 0)
        {
            CalculateHashCode();
        }
        return hashCode;
    }

    private void CalculateHashCode()
    {
        hashCode = 890389916;
        // The multiplication wraps on overflow instead of throwing, because C# integer arithmetic
        // is unchecked by default.
        hashCode = hashCode * 1521134295 + StringHelper.GetStableHashCode(Name);
        // A zero result is remapped so that GetHashCode does not recompute the hash on every call.
        if (hashCode == 0) { hashCode = 1; }
    }

    public void ClearEvents()
    {
        onPriceChanged = null;
        onBuyableChanged = null;
        onPurchase = null;
    }

    public bool IsBuyable()
    {
        return true;
    }

    public static bool operator ==(Item item1, Item item2)
    {
        // This goes through the overridden Equals.
        return EqualityComparer<Item>.Default.Equals(item1, item2);
    }

    public static bool operator !=(Item item1, Item item2)
    {
        return !(item1 == item2);
    }
}
