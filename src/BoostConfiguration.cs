/*
 * Describes a boost as a ScriptableObject asset holding a duration, a stackable maximum and a
 * multiplier, with value equality over all seven fields, so two separate assets holding the same
 * numbers compare equal.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "GlobalBoostConfig", menuName = "ScriptConfigurations/Boost/GlobalBoostConfiguration", order = 1)]
public class BoostConfiguration : ScriptableObject {
    public int hours, minutes, MaxStackableHours, MaxStackableMinutes, MaxStackableSeconds;
    /// <summary>
    /// Defaults to 5, so a new asset starts with a five-second duration while the other integer
    /// fields start at zero.
    /// </summary>
    public int seconds = 5;
    public float multiplicator;

    public override bool Equals(object obj) {
        BoostConfiguration other = obj as BoostConfiguration;
        return other != null &&
            hours == other.hours &&
            minutes == other.minutes &&
            seconds == other.seconds &&
            MaxStackableHours == other.MaxStackableHours &&
            MaxStackableMinutes == other.MaxStackableMinutes &&
            MaxStackableSeconds == other.MaxStackableSeconds &&
            multiplicator == other.multiplicator;
    }
    public override int GetHashCode() {
        int hashCode = 878291966;

        hashCode += hours;
        hashCode += minutes;
        hashCode += 512 * seconds;
        hashCode += 4133 * MaxStackableHours;
        hashCode += 2141 * MaxStackableMinutes;
        hashCode += MaxStackableSeconds;
        // Scaling by the rounded-up multiplier keeps equal configurations hashing alike; for
        // example 1.5 rounds to 2 and doubles the sum, while values in (-1, 0] give 0.
        hashCode *= (int)Mathf.Ceil(multiplicator);

        return hashCode;
    }


    public static bool operator == (BoostConfiguration configuration1, BoostConfiguration configuration2) {
        // The default comparer returns true for two nulls and false if only one is null, and
        // otherwise calls the Equals override.
        return EqualityComparer<BoostConfiguration>.Default.Equals(configuration1, configuration2);
    }
    public static bool operator != (BoostConfiguration configuration1, BoostConfiguration configuration2) {
        return !(configuration1 == configuration2);
    }
}
