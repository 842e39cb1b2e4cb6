/*
 * Holds the player's blood and influence in a model that SaveHelper loads and saves. Every change
 * through a setter, AddResource, SubtractResource or Load raises onInventoryChanged so listeners
 * can refresh.
 */
using System;

/// <summary>
/// The player's blood and influence; every change raises onInventoryChanged.
/// </summary>
public class PlayerInventory : Singleton<PlayerInventory>, ISaveable<PlayerInventoryModel>
{
	public event Action onInventoryChanged;

	public PlayerInventoryModel model { get; private set; } = new PlayerInventoryModel();

	/// <summary>
	/// False, so SaveHelper records this save as not change resistant and WipeAllSaves deletes it.
	/// </summary>
	public bool isChangeResistant
	{
		get { return false; }
	}

	public Resource Blood
	{
		get { return model.blood; }
		set
		{
			model.blood = value;
			onInventoryChanged?.Invoke();
		}
	}

	public Resource Influence
	{
		get { return model.influence; }
		set
		{
			model.influence = value;
			onInventoryChanged?.Invoke();
		}
	}

	public void Load()
	{
		model = SaveHelper.Load(this);
		onInventoryChanged?.Invoke();
	}

	/// <summary>
	/// Any type other than BLOOD gives influence. The model's own Resource is returned, so changing
	/// its Amount changes the inventory.
	/// </summary>
	public Resource GetResource(ResourceType type)
	{
		return type == ResourceType.BLOOD ? Blood : Influence;
	}

	public void AddResource(Resource resource)
	{
		GetResource(resource.Type).Amount += resource.Amount;
		onInventoryChanged?.Invoke();
	}

	/// <summary>
	/// Raises the event once per element.
	/// </summary>
	public void AddResources(Resource[] resources)
	{
		foreach (Resource resource in resources)
		{
			AddResource(resource);
		}
	}

	public void SubtractResource(Resource resource)
	{
		GetResource(resource.Type).Amount -= resource.Amount;
		onInventoryChanged?.Invoke();
	}

	public bool CanAfford(Resource price)
	{
		return GetResource(price.Type).Amount >= price.Amount;
	}

	public string GetSaveFileName()
	{
		return "PlayerInventory";
	}
}
