/*
 * Holds string options passed to telemetry as context, with a copy method and equality based on
 * the dictionary entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UiPath.Studio.Analytics;

public sealed class TelemetryOptions : IEquatable<TelemetryOptions>
{
    public TelemetryOptions()
    {
        TelemetryOptionsDictonary = new();
    }

    /// <summary>
    /// Options which will be forwarded to telemetry as a context.
    /// </summary>
    public Dictionary<string, string> TelemetryOptionsDictonary { get; set; }

    /// <summary>
    /// Copies each entry into a new dictionary, so later adds or removals on either object do not
    /// affect the other.
    /// </summary>
    public TelemetryOptions Clone()
    {
        TelemetryOptions clonedObject = new()
        {
            TelemetryOptionsDictonary = new()
        };

        foreach (var key in TelemetryOptionsDictonary.Keys)
        {
            clonedObject.TelemetryOptionsDictonary.Add(key, TelemetryOptionsDictonary[key]);
        }

        return clonedObject;
    }

    public bool Equals(TelemetryOptions other)
    {
        if (other is null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        if (GetType() != other.GetType())
        {
            return false;
        }

        // Equal counts plus no pair of this missing from other means identical key-value sets; for
        // example {a:1} against {a:2} leaves (a,1) from Except, so the result is false.
        return TelemetryOptionsDictonary.Count == other.TelemetryOptionsDictonary.Count && !TelemetryOptionsDictonary.Except(other.TelemetryOptionsDictonary).Any();
    }
}
