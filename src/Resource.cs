using System;

/// <summary>
/// An amount of one resource type, e.g. a price or a reward.
/// </summary>
[Serializable]
public class Resource
{
	public ResourceType Type;
	public double Amount;

	public Resource(ResourceType type, double amount)
	{
		Type = type;
		Amount = amount;
	}

	public string GetTypeString()
	{
		return Type == ResourceType.BLOOD ? "Blood" : "Influence";
	}

	public override string ToString()
	{
		return StringHelper.DoubleToIdleFormat(Amount);
	}

	public static Resource operator *(Resource resource, double factor)
	{
		return new Resource(resource.Type, resource.Amount * factor);
	}
}
