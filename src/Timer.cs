using System;
using UnityEngine;

/// <summary>
/// A repeating countdown; inactive timers ignore Forward and raise no events.
/// </summary>
public class Timer
{
	public Timer(TimeSpan timeSpan)
	{
		CycleLength = timeSpan.TotalSeconds;
	}

	public Timer(double cycleLength)
	{
		CycleLength = cycleLength;
	}


	public double CycleLength { get; set; }
	public double CurrentTime { get; set; }

	public delegate void OnCycleComplete(double restTime);
	public event OnCycleComplete onCycleComplete;

	public delegate void OnForward(double seconds);
	public event OnForward onForward;

	public bool IsActive { get; set; }

	public bool Forward(TimeSpan timeSpan)
	{
		return Forward(timeSpan.TotalSeconds);
	}

	/// <summary>
	/// Forwards the specified seconds.
	/// </summary>
	/// <param name="seconds">Seconds.</param>
	/// <returns><c>true</c>, if at least a single cycle has been completed, <c>false</c> otherwise.</returns>
	public bool Forward(double seconds)
	{
		if(!IsActive)
		{
			return false;
		}

		this.CurrentTime += seconds;

		bool finishedCycle = false;

		// IsActive is checked each pass so a cycle handler can stop the timer and end the loop
		// early.
		while( CurrentTime >= CycleLength && IsActive )
		{
			//Timer doesn't ends at cycleDuration. So when cycle is really finished the current time will be automatically resetted to
			//0 (rest) and we will immediately start from the resttime to the new cycle
			CurrentTime -= CycleLength;

			onCycleComplete?.Invoke(CurrentTime);
			finishedCycle = true;
		}

		// A handler that deactivated the timer during this call also suppresses the forward
		// notification.
		if(IsActive)
		{
			onForward?.Invoke(seconds);
		}

		return finishedCycle;
	}

	/// <summary>
	/// Clamped to 1 so progress displays never overshoot the full bar.
	/// </summary>
	public float GetFraction()
	{
		double fraction = CurrentTime / CycleLength;
		if(fraction > 1)
		{
			return 1;
		}
		else
		{
			return (float)fraction;
		}
	}

	public TimeSpan GetCurrentTimeSpan()
	{
		return MathHelper.SecondsToTimeSpan(CurrentTime);
	}
}
