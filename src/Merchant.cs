/*
 * Builds the merchant list from every item marked purchasable and keeps a saved count of purchases
 * for each item hash code. LoadAndInitialize loads the model, spawns one view per purchasable
 * item, subscribes to each item's purchase event and sizes the container to fit. Each purchase
 * increments that item's count, saves and raises onItemBought.
 */
using UnityEngine;
using UnityEngine.UI;

public class Merchant : SceneSingleton<Merchant>, ISaveable<MerchantModel>
{
    [SerializeField]
    private VerticalLayoutGroup Container;
    [SerializeField]
    private ItemViewMerchant ItemViewMerchantPrefab;
	private Item[] items;

    public MerchantModel model
    {
        get;
        private set;
    }

	public bool isChangeResistant
	{
		get { return false; }
	}

	public void LoadAndInitialize()
	{
		items = SceneSingleton<ItemProvider>.Instance.GetAllItems();
		Assert(items.Length != 0);
		float sizeY = 0f;

		model = SaveHelper.Load<MerchantModel>(this);
		foreach (var item in items)
		{
			if (item.PurchaseableAtMerchant)
			{
				GameObject go = GameObject.Instantiate(ItemViewMerchantPrefab.gameObject, Container.transform);
				var itemView = go.GetComponent<ItemViewMerchant>();
				itemView.Initialize(item);
				item.onPurchase += OnItemPurchased;
				sizeY += 1;
			}
		}
		// The container height is the number of views times the prefab height plus spacing. For 3
		// items of height 100 with spacing 10, the height becomes 330.
		Container.GetComponent<RectTransform>().sizeDelta = new Vector2(Container.GetComponent<RectTransform>().sizeDelta.x, sizeY * (ItemViewMerchantPrefab.GetComponent<RectTransform>().sizeDelta.y+Container.spacing));
	}

	public int GetNumberOfItemPurchased(Item item)
	{
		if (!model.numberOfBoughtItems.ContainsKey(item.GetHashCode()))
			return 0;
		return model.numberOfBoughtItems[item.GetHashCode()];
	}

	public event System.Action<Item> onItemBought;

	private void OnItemPurchased(Item item)
	{
		int itemHash = item.GetHashCode();
		if (!model.numberOfBoughtItems.ContainsKey(itemHash))
			model.numberOfBoughtItems.Add(itemHash, 0);

		model.numberOfBoughtItems[item.GetHashCode()]++;
		SaveHelper.Save<MerchantModel>(this);

		onItemBought?.Invoke(item);
	}

	public string GetSaveFileName()
	{
		return "Merchant";
	}
}
