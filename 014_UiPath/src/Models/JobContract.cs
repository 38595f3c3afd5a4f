/*
 * Parses job source text into an enum with a fallback, holds nullable per-job setting overrides,
 * and maps session choices to a target session and back. A null override means the existing value
 * is kept: Update copies only non-null overrides onto JobSettings and its SessionSettings.
 * PipOverrides keeps a starts-in-pip flag plus a pip type, which its constructors fill and
 * ToTargetSession reads back, falling back to RuntimeOptions per field.
 */
using NuGet.Configuration;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using UiPath.Activities.Contracts;
using UiPath.Ipc;
using UiPath.Project.ProjectData;

namespace UiPath.Models;

public static class JobSourceHelper
{
    /// <summary>
    /// Parsing ignores case; input that matches no member, including null or empty, yields
    /// defaultValue and a trace warning instead of an exception.
    /// </summary>
    public static JobSource ToJobSource(this string input, JobSource defaultValue)
    {
        if (!Enum.TryParse<JobSource>(input, true, out var source))
        {

            source = defaultValue;
            Trace.TraceWarning($"Unknown job source {input}, defaulting to {source}");
        }
        return source;
    }
}
public record JobSettingsOverrides
{
    /// <summary>
    /// Serialized under the JSON name TracingLevel rather than the property name.
    /// </summary>
    [JsonProperty("TracingLevel")]
    public LogLevel? LogLevel { get; set; }
    public bool? LoginToConsole { get; set; }
    public int? ResolutionWidth { get; set; }
    public int? ResolutionHeight { get; set; }
    public int? ResolutionDepth { get; set; }
    public bool? FontSmoothing { get; set; }

    public bool? RunElevated { get; set; }

    public bool? RequiresUserInteraction { get; set; }

    /// <summary>
    /// Only the optional TargetSession constructor is accessible here, so the default instance has
    /// both fields null.
    /// </summary>
    public PipOverrides PipOverrides { get; set; } = new();
}

public record PipOverrides
{
    [JsonProperty]
    public bool? StartsInPip { get; private set; }

    /// <summary>
    /// Serialized despite being private, so the pip type survives a JSON round trip.
    /// </summary>
    [JsonProperty]
    private PipType? _pipType;

    // to support project.json serialization before V9 (67, .NET7) 
    [JsonConstructor]
    private PipOverrides()
    {
    }

    /// <summary>
    /// ChildSession gives (true, ChildSession), Main gives (false, null), and null or an unlisted
    /// value leaves both null so that runtime options decide later.
    /// </summary>
    public PipOverrides(TargetSession? targetSession = null)
        => (StartsInPip, _pipType) = targetSession switch
        {
            TargetSession.Main => (false, (PipType?)null),
            TargetSession.ChildSession => (true, (PipType?)PipType.ChildSession),
            TargetSession.SecondaryDesktop => (true, (PipType?)PipType.SecondaryDesktop),
            _ => ((bool?)null, (PipType?)null),
        };

    /// <summary>
    /// Leaves the pip type null, so a true flag needs a pip type from RuntimeOptions to resolve.
    /// </summary>
    public PipOverrides(bool? startsInPip) => StartsInPip = startsInPip;

    /// <summary>
    /// Default copies the current session and throws for any other value, Disabled leaves both
    /// null, and Main and New set only the flag.
    /// </summary>
    public PipOverrides(InvokeTargetSession invokeTargetSession, TargetSession currentTargetSession)
        => (StartsInPip, _pipType) = invokeTargetSession switch
        {
            InvokeTargetSession.Default => currentTargetSession switch
            {
                TargetSession.Main => (false, (PipType?)null),
                TargetSession.ChildSession => (true, (PipType?)PipType.ChildSession),
                TargetSession.SecondaryDesktop => (true, (PipType?)PipType.SecondaryDesktop),
                _ => throw new ArgumentOutOfRangeException(currentTargetSession.ToString())
            },
            InvokeTargetSession.Disabled => ((bool?)null, (PipType?)null),
            InvokeTargetSession.Main => (false, null),
            InvokeTargetSession.New => (true, null),
            _ => throw new ArgumentOutOfRangeException(invokeTargetSession.ToString())
        };

    /// <summary>
    /// Each field takes the override first and runtimeOptions second, which may be null. For
    /// example, false returns Main whatever the pip type is, while true with no pip type, or null
    /// from both sources, throws.
    /// </summary>
    public TargetSession ToTargetSession(RuntimeOptions runtimeOptions)
    {
        var startsInPiP = this.StartsInPip ?? runtimeOptions?.StartsInPiP;
        var pipType = this._pipType ?? runtimeOptions?.PipType;
        if (startsInPiP is not null)
        {
            if (startsInPiP is true)
            {
                return pipType switch
                {
                    PipType.ChildSession => TargetSession.ChildSession,
                    PipType.SecondaryDesktop => TargetSession.SecondaryDesktop,
                    _ => throw new InvalidOperationException("Cannot determine TargetSession, project not installed.")
                };
            }
            return TargetSession.Main;
        }
        throw new InvalidOperationException("Cannot determine TargetSession, project not installed.");
    }
}

public static class JobSettingsExtensions
{
    /// <summary>
    /// Changes only the settings that were overridden in the overrides object.
    /// </summary>
    public static void Update(this JobSettings settings, JobSettingsOverrides overrides)
    {
        var sessionSettings = settings.SessionSettings;

        settings.LogLevel = overrides.LogLevel ?? settings.LogLevel;
        sessionSettings.LoginToConsole = overrides.LoginToConsole ?? sessionSettings.LoginToConsole;
        sessionSettings.ResolutionWidth = overrides.ResolutionWidth ?? sessionSettings.ResolutionWidth;
        sessionSettings.ResolutionHeight = overrides.ResolutionHeight ?? sessionSettings.ResolutionHeight;
        sessionSettings.ResolutionDepth = overrides.ResolutionDepth ?? sessionSettings.ResolutionDepth;
        sessionSettings.FontSmoothing = overrides.FontSmoothing ?? sessionSettings.FontSmoothing;
        sessionSettings.RunElevated = overrides.RunElevated ?? sessionSettings.RunElevated;
    }
}
