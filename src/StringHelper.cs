/*
 * Builds display strings for TextMeshPro rich text: tags for uppercase, colors and named sprites,
 * plus time spans and large numbers in short idle-game notation.
 */
using System;
using UnityEngine;

public static class StringHelper
{
	public static string Uppercase(string text)
	{
		return "<uppercase>" + text + "</uppercase>";
	}

	public static string ResourceIcon(ResourceType resourceType)
	{
		switch(resourceType)
		{
			case ResourceType.BLOOD:		return GetIcon("Blood");
			case ResourceType.INFLUENCE:	return GetIcon("Influence");
			default: return string.Empty;
		}
	}

	public static string BoostIcon(int multiplicator)
	{
		switch(multiplicator)
		{
			case 2:	return GetIcon("BoostX2");
			case 5: return GetIcon("BoostX5");
			case 10: return GetIcon("BoostX10");
			case 15: return GetIcon("BoostX15");
			// Only 2, 5, 10 and 15 have icons; any other multiplier gives an empty string.
			default: return string.Empty;
		}
	}

	public static string SetColor(string text, Color color)
	{
		// Channels scale to 0-255 and are truncated, so Color(1, 0.5, 0, 1) gives #FF7F00FF.
		var colorString = string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", (int)(color.r * 255), (int)(color.g * 255), (int)(color.b * 255), (int)(color.a * 255));
		return "<color=" + colorString + ">" + text + "</color>";
	}

	/// <summary>
	/// A hash of the text's characters that is the same in every run, unlike string.GetHashCode,
	/// so it can key saved data.
	/// </summary>
	public static int GetStableHashCode(string text)
	{
		int hash = 0;
		foreach (char character in text)
		{
			// For "ab": 0*31+97 = 97, then 97*31+98 = 3105.
			hash = hash * 31 + character;
		}
		return hash;
	}

	public static string GetIcon(string iconName)
	{
		return "<sprite name=\"" + iconName + "\">";
	}

	public static string FormatTimeSpan(System.TimeSpan timeSpan)
	{
		var result = string.Empty;
		// 45.5 seconds gives "45.50 Sec"; 90 seconds gives "01:30 Min".
		if(timeSpan.TotalSeconds < 60)
		{
			result = timeSpan.TotalSeconds.ToString("F2") + " Sec";
		}
		else if(timeSpan.TotalMinutes < 60)
		{
			result = timeSpan.ToString("mm\\:ss") + " Min";
		}
		else
		{
			result = timeSpan.ToString("hh\\:mm\\:ss") + " H";
		}
			
		return result;
	}

	public static string DoubleToIdleFormat(double input)
	{
		GameBehavior.Assert(!double.IsNaN(input));
		if(input == 0)
		{
			return "0";
		}

		// The group of three digits: 1234567 has Log10 about 6.09, so zeroIndex is 2 and
		// zeroRepresentation 1.234567.
		int zeroIndex = (int)(Math.Log10(input) / 3);//Log should not be 0, so the ranges should be fine

		double zeroRepresentation = input / Math.Pow(10, zeroIndex * 3);
		// A group that rounds up to 1000 moves on to the next, so 999600 gives "1.00 M", not "1000 K".
		if (Math.Round(zeroRepresentation) >= 1000)
		{
			zeroIndex++;
			zeroRepresentation /= 1000;
		}

		// Above 999, values under 10 get two decimals and under 100 one, so 1234567 prints "1.23";
		// smaller inputs show whole numbers.
		string format = "f0";
		if(input > 999){
    		if (zeroRepresentation < 10){
				format = "f2";
    		}
    		else if (zeroRepresentation < 100){
				format = "f1";
    		}
		}

		string result = zeroRepresentation.ToString(format);

		// Shifted by one, so zeroIndex 2 gives " M" and 1234567 ends as "1.23 M".
		switch(zeroIndex + 1)
		{
			case 0:
			case 1: break;
			case 2: result+=" K"; break;
			case 3: result+=" M"; break;
			case 4: result+=" B"; break;
			case 5: result+=" T"; break;
			default: result += GetDynamicEnding(zeroIndex - 5); break;
		}

		return result;
	}

	private static string GetDynamicEnding(int zerosIndex)
	{
		// From T onward two letters count up: zeroIndex 5 gives offset 0 and " aa", offset 25
		// gives " az", offset 26 gives " ba".
		int secondLetter = 'a' + zerosIndex % 26;
		int firstLetter = 'a' + (int)Math.Floor(zerosIndex / 26f);
		return string.Format(" {0}{1}", (char)firstLetter, (char)secondLetter);
	}
}
