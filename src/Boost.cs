using System;

/// <summary>
/// A running or queued production boost.
/// </summary>
[Serializable]
public class Boost
{
	public float multiplicator;
	public double remainingTime;

	public Boost(float multiplicator, double remainingTime)
	{
		this.multiplicator = multiplicator;
		this.remainingTime = remainingTime;
	}
}
