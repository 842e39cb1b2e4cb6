/*
 * Configurable growth curves, stored as assets, that turn an input such as a level into a value
 * such as a price or capacity. Each variant offers Calculate, which uses its serialized base, and
 * CalculateOverrideBaseValue, which uses a base the caller supplies. The exponential curve gives
 * the base times the coefficient to the power of the input. The double exponential curve raises
 * that result to a further power. The logarithmic curve takes the log of the input in the given
 * base, with a floor.
 */
using System;
using UnityEngine;

public abstract class IncreaseCalculator : ScriptableObject
{
	public abstract double Calculate(double input);

	public abstract double CalculateOverrideBaseValue(double input, double baseValue);
}

[CreateAssetMenu(fileName = "IncreaseCalculatorExponential", menuName = "ScriptConfigurations/IncreaseCalculators/Exponential", order = 1)]
public class IncreaseCalculatorExponential : IncreaseCalculator
{
	[SerializeField]
	private double BaseValue = 1;

	[SerializeField]
	private double Coefficient = 1.1f;

	public override double Calculate(double input)
	{
		// With BaseValue 1 and Coefficient 1.1, an input of 2 gives 1 * 1.1^2, about 1.21.
		return BaseValue * Math.Pow(Coefficient, input);
	}

	public override double CalculateOverrideBaseValue(double input, double baseValue)
	{
		return baseValue * Math.Pow(Coefficient, input);
	}
}

[CreateAssetMenu(fileName = "IncreaseCalculatorDoubleExponential", menuName = "ScriptConfigurations/IncreaseCalculators/DoubleExponential", order = 1)]
public class IncreaseCalculatorDoubleExponential : IncreaseCalculator
{
	[SerializeField]
	private double BaseValue = 1;

	[SerializeField]
	private double Coefficient1 = 1.1f;

	[SerializeField]
	private double ExponentialCoefficient = 1.1f;

	public override double Calculate(double input)
	{
		return Math.Pow(BaseValue * Math.Pow(Coefficient1, input), ExponentialCoefficient);
	}

	public override double CalculateOverrideBaseValue(double input, double baseValue)
	{
		return Math.Pow(baseValue * Math.Pow(Coefficient1, input), ExponentialCoefficient);
	}
}

[CreateAssetMenu(fileName = "IncreaseCalculatorLogarithmic", menuName = "ScriptConfigurations/IncreaseCalculators/Logarithmic", order = 1)]
public class IncreaseCalculatorLogarithmic : IncreaseCalculator
{
	[SerializeField]
	private double BaseValue = 1.1;

	[SerializeField]
	private double MinValue = 1;

	public override double Calculate(double input)
	{
		// Any result of 1 or less returns MinValue, including negative infinity for an input of 0.
		// A negative input yields NaN, which fails the comparison and returns 1.
		double value = Math.Log(input, BaseValue);

		if (value <= 1)
		{
			return MinValue;
		}

		return Double.IsNaN(value) ? 1 : value;
	}

	public override double CalculateOverrideBaseValue(double input, double baseValue)
	{
		double value = Math.Log(input, baseValue);

		if (value <= 1)
		{
			return MinValue;
		}

		return Double.IsNaN(value) ? 1 : value;
	}
}
