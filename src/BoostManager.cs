/*
 * Combines registered boost collections into one global view: the summed multiplier of their
 * current boosts, the shortest remaining stacked time, and shared forward, save and load passes.
 * Each query walks the list in registration order. Listeners of onBoostsChanged, such as the
 * global boost view, re-read these totals when it fires.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class BoostManager : Singleton<BoostManager>
{
    public event Action onBoostsChanged;

    List<BoostCollection> boostCollections = new List<BoostCollection>();

    public void RegisterBoostController(BoostCollection collection)
    {
        GameBehavior.Assert(collection != null);
        // A collection can be registered only once, so a single pass never forwards or saves it
        // twice.
        GameBehavior.Assert(!boostCollections.Contains(collection));
        boostCollections.Add(collection);
    }

    public float GetTotalGlobalBoostMultiplicator()
    {
        float multiplicator = 0.0f;

        for (int i = 0; i < boostCollections.Count; i++)
        {
            Boost boost = boostCollections[i].CurrentBoost;

            if (boost != null)
            {
                multiplicator += boost.multiplicator;
            }
        }

        // Current multipliers are added, not multiplied, and the result never drops below 1:
        // boosts of 2 and 3 give 5, and no active boost gives 1.
        return Mathf.Max(1.0f, multiplicator);
    }

    public TimeSpan GetShortestTimeOfGlobalBoosts()
    {
        TimeSpan time = TimeSpan.MaxValue;

        for (int i = 0; i < boostCollections.Count; i++)
        {
            TimeSpan boostTime = boostCollections[i].GetTotalTimeSpanOfStackedBoosters();

            // Collections with no remaining time are skipped; if none has any, the result stays
            // TimeSpan.MaxValue.
            if(boostTime.TotalSeconds > 0 && boostTime < time)
            {
                time = boostTime;
            }
        }

        return time;
    }

    public void Forward(double seconds)
    {
        foreach (BoostCollection boostCollection in boostCollections)
        {
            boostCollection.Forward(seconds);
            // The event fires once per collection, right after that collection advances.
            onBoostsChanged?.Invoke();
        }
    }

    public void Save()
    {
        foreach (BoostCollection boostCollection in boostCollections)
        {
            SaveHelper.Save(boostCollection);
        }
    }

    public void Load()
    {
        foreach (BoostCollection boostCollection in boostCollections)
        {
            boostCollection.Load();
        }
    }
}
