using System;

/// <summary>
/// BuyButton and PriceView re-read the price and buyability on these events, so implementers must
/// raise them.
/// </summary>
public interface IBuyable {
	// PURPOSE: Implementing class can be bought with resources

	// PURPOSE : Returns the type of resource required to buy thing e.g. blood
	ResourceType GetResourceType();
	// PURPOSE : Returns the cost to buy thing
	Resource GetPrice();
	// PURPOSE : Returns true if conditions are met to boy thing e.g. a follower count
	bool IsBuyable();
	// PURPOSE : buy thing and apply effect of thing
	void Buy();
	// PURPOSE : Event  -  price of thing changes
	event Action onPriceChanged;
	// PURPOSE : Event  -  if state buyable changes
	event Action onBuyableChanged;
}
