using System;

public static class MathHelper
{
	public static TimeSpan SecondsToTimeSpan(double seconds)
	{
		return TimeSpan.FromTicks((long)(seconds * TimeSpan.TicksPerSecond));
	}
}
