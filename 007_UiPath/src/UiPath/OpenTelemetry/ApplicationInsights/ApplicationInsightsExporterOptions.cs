/*
 * Settings for the Application Insights exporter, also used as the key of the exporter's shared
 * client cache. Equality compares every setting, with the two delegates compared by reference, so
 * only options with equal values and the same delegate instances share a client. DeveloperMode
 * defaults to whether a debugger is attached when the options object is created.
 */
using System;
using global::OpenTelemetry;
using Microsoft.ApplicationInsights.Channel;
using Microsoft.ApplicationInsights.Extensibility;

namespace UiPath.OpenTelemetry.ApplicationInsights;

public class ApplicationInsightsExporterOptions
{
    static bool DefaultDeveloperMode => System.Diagnostics.Debugger.IsAttached;
    
    public string? ConnectionString { get; set; }
    public bool DeveloperMode { get; set; } = DefaultDeveloperMode;
    public double? MaxTelemetryItemsPerSecond { get; set; }
    internal Action<ApplicationInsightsExporterOptions, TelemetryConfiguration>? Configure { get; set; }
    public Action<ITelemetry>? CustomProcessor { get; set; }
    public bool ExportActivityKindInternalAsDependency { get; set; }

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not ApplicationInsightsExporterOptions other)
        {
            return false;
        }
        
        return other.ConnectionString == ConnectionString &&
               other.MaxTelemetryItemsPerSecond == MaxTelemetryItemsPerSecond &&
               ReferenceEquals(other.Configure, Configure) &&
               other.DeveloperMode == DeveloperMode &&
               ReferenceEquals(other.CustomProcessor, CustomProcessor) &&
               other.ExportActivityKindInternalAsDependency == ExportActivityKindInternalAsDependency;
    }

    /// <summary>
    /// Hashes only ConnectionString, which equal options always share, so it agrees with Equals; a
    /// null string hashes like an empty one.
    /// </summary>
    public override int GetHashCode() => (ConnectionString ?? string.Empty).GetHashCode();
}
