using System;

public static class MathHelper
{
	/// <summary>
	/// Seconds beyond what a TimeSpan holds give its maximum (or minimum) instead of overflowing.
	/// </summary>
	public static TimeSpan SecondsToTimeSpan(double seconds)
	{
		if (seconds >= TimeSpan.MaxValue.TotalSeconds)
		{
			return TimeSpan.MaxValue;
		}
		if (seconds <= TimeSpan.MinValue.TotalSeconds)
		{
			return TimeSpan.MinValue;
		}
		return TimeSpan.FromTicks((long)(seconds * TimeSpan.TicksPerSecond));
	}
}
