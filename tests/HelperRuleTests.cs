/*
 * Calls the game's helper types directly, without a Session, and checks each rule against worked
 * numbers. EventWrapper and Observable keep static state, so those tests reset it first, and the
 * EventWrapper test also resets it at the end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static SceneKit;

/// <summary>
/// The rules of the plain helpers, driven directly: Timer, StringHelper's formats, the increase
/// calculators, EventWrapper's loading queue and Observable.
/// </summary>
public class HelperRuleTests
{
	[Fact]
	public void TimerCompletesSeveralCyclesInOneForwardAndCarriesTheRest()
	{
		// A 2 s cycle forwarded 5 s completes at 2 s and at 4 s, and each handler call gets the
		// time still left: 3, then 1. The 1 s carried over is half a cycle. Forward returns true
		// only when a cycle completed, so the next 0.5 s, reaching 1.5 s, returns false, while
		// onForward sees both amounts, 5.5 s in all.
		Timer timer = new Timer(2) { IsActive = true };
		List<double> rests = new List<double>();
		double forwarded = 0;
		timer.onCycleComplete += rests.Add;
		timer.onForward += seconds => forwarded += seconds;

		Assert.True(timer.Forward(5));
		Assert.Equal(new[] { 3d, 1d }, rests);
		Assert.Equal(1, timer.CurrentTime, 9);
		Assert.Equal(0.5f, timer.GetFraction(), 5);
		Assert.False(timer.Forward(0.5));
		Assert.Equal(5.5, forwarded, 9);

		// A current time beyond the cycle length gives a fraction of 1, not 3.
		timer.CycleLength = 1;
		timer.CurrentTime = 3;
		Assert.Equal(1f, timer.GetFraction());
	}

	[Fact]
	public void InactiveTimerIgnoresForwardAndDeactivatingHandlerStopsTheLoop()
	{
		// A new timer is inactive: Forward leaves it at 0 and returns false. Once it is active,
		// the handler turns it off after the first cycle, so only 1 s of the 3.5 s is used and 2.5
		// s remain. onForward is raised on neither call.
		Timer timer = new Timer(1);
		int cycles = 0;
		bool forwarded = false;
		timer.onCycleComplete += rest =>
		{
			cycles++;
			timer.IsActive = false;
		};
		timer.onForward += seconds => forwarded = true;

		Assert.False(timer.Forward(5));
		Assert.Equal(0, timer.CurrentTime);

		timer.IsActive = true;
		Assert.True(timer.Forward(3.5));
		Assert.Equal(1, cycles);
		Assert.Equal(2.5, timer.CurrentTime, 9);
		Assert.False(forwarded);
	}

	[Fact]
	public void IdleFormatGroupsByThousandsWithThreeDigitsAndTwoLetterEndings()
	{
		// Below 1000 numbers are written whole. Above that they are divided by 1000 per step and
		// shown with three significant digits, so 45600 gives 45.6 K. The endings run K, M, B, T
		// and then two letters, aa at 1e15 and ab at 1e18.
		Assert.Equal("0", StringHelper.DoubleToIdleFormat(0));
		Assert.Equal("999", StringHelper.DoubleToIdleFormat(999));
		Assert.Equal("1.00 K", StringHelper.DoubleToIdleFormat(1000));
		Assert.Equal("45.6 K", StringHelper.DoubleToIdleFormat(45600));
		Assert.Equal("1.23 M", StringHelper.DoubleToIdleFormat(1234567));
		Assert.Equal("123 B", StringHelper.DoubleToIdleFormat(123e9));
		Assert.Equal("1.00 T", StringHelper.DoubleToIdleFormat(1e12));
		Assert.Equal("1.00 aa", StringHelper.DoubleToIdleFormat(1e15));
		Assert.Equal("2.50 ab", StringHelper.DoubleToIdleFormat(2.5e18));
	}

	[Fact]
	public void TimeSpanFormatHasSecondsMinutesAndHoursRanges()
	{
		// Under a minute the seconds get two decimals, 125 s shows as minutes and seconds, and
		// longer spans show hours, minutes and seconds.
		Assert.Equal("12.50 Sec", StringHelper.FormatTimeSpan(TimeSpan.FromSeconds(12.5)));
		Assert.Equal("02:05 Min", StringHelper.FormatTimeSpan(TimeSpan.FromSeconds(125)));
		Assert.Equal("03:04:05 H", StringHelper.FormatTimeSpan(new TimeSpan(3, 4, 5)));
	}

	[Fact]
	public void IncreaseCalculatorsGrowFromTheirOwnOrAGivenBase()
	{
		// 10 × 1.1 × 1.1 = 12.1, or 121 with the base overridden to 100.
		IncreaseCalculator exponential = Asset<IncreaseCalculatorExponential>("BaseValue", 10d, "Coefficient", 1.1d);
		Assert.Equal(12.1, exponential.Calculate(2), 9);
		Assert.Equal(121, exponential.CalculateOverrideBaseValue(2, 100), 9);

		// Both results fit (base × 2^n)^1.5: (1 × 4)^1.5 = 8, and with base 2 the result is 8^1.5.
		IncreaseCalculator doubleExponential = Asset<IncreaseCalculatorDoubleExponential>("BaseValue", 1d, "Coefficient1", 2d, "ExponentialCoefficient", 1.5d);
		Assert.Equal(8, doubleExponential.Calculate(2), 9);
		Assert.Equal(Math.Pow(8, 1.5), doubleExponential.CalculateOverrideBaseValue(2, 2), 9);

		// The log base 2 of 8, which is 3, and the log base 3 of 9, which is 2, come through as
		// they are; for 2, for 0, and for 3 in base 3 the result is MinValue, 0.5.
		IncreaseCalculator logarithmic = Asset<IncreaseCalculatorLogarithmic>("BaseValue", 2d, "MinValue", 0.5d);
		Assert.Equal(3, logarithmic.Calculate(8), 9);
		Assert.Equal(2, logarithmic.CalculateOverrideBaseValue(9, 3), 9);
		Assert.Equal(0.5, logarithmic.Calculate(2));
		Assert.Equal(0.5, logarithmic.Calculate(0));
		Assert.Equal(0.5, logarithmic.CalculateOverrideBaseValue(3, 3));
	}

	[Fact]
	public void SilencableHandlerIsQueuedOnceWhileLoading()
	{
		// After Reset, raises are queued, and two wrappers of the same handler queue it only once.
		// TriggerEvents runs the queue, and after that raises run at once until Reset brings the
		// queuing back. The final Reset leaves the static state as this test found it.
		EventWrapper.Reset();
		int runs = 0;
		Action handler = () => runs++;
		Action raise = EventWrapper.MakeSilencable(handler);
		Action raiseAgain = EventWrapper.MakeSilencable(handler);

		raise();
		raiseAgain();
		Assert.Equal(0, runs);
		EventWrapper.TriggerEvents();
		Assert.Equal(1, runs);
		raise();
		Assert.Equal(2, runs);

		EventWrapper.Reset();
		raise();
		Assert.Equal(2, runs);
		EventWrapper.TriggerEvents();
		Assert.Equal(3, runs);
		EventWrapper.Reset();
	}

	[Fact]
	public void ObservableRaisesChangeOnlyOnRealChangeAndDropsListenersOnReset()
	{
		// Assigning the current value, 0 at first and 3 the second time, raises no change, and
		// Initialize raises only onInitialize. After ResetObservables neither listener is called,
		// yet the value still updates.
		Observable<int> observable = new Observable<int>();
		List<int> changes = new List<int>();
		List<int> initializations = new List<int>();
		observable.onChange += changes.Add;
		observable.onInitialize += initializations.Add;

		observable.Assign(0);
		observable.Assign(3);
		observable.Assign(3);
		observable.Initialize(5);
		Assert.Equal(new[] { 3 }, changes);
		Assert.Equal(new[] { 5 }, initializations);
		Assert.Equal(5, (int)observable);

		ObservableBase.ResetObservables();
		observable.Assign(7);
		observable.Initialize(8);
		Assert.Equal(new[] { 3 }, changes);
		Assert.Equal(new[] { 5 }, initializations);
		Assert.Equal(8, observable.value);
	}
}
