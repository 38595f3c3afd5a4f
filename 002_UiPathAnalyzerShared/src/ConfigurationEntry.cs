/*
 * Stores one configuration entry as user values beside defaults; the ErrorLevel setter turns Off
 * into null, so ResolvedErrorLevel falls back to DefaultErrorLevel.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Newtonsoft.Json;

namespace UiPath.Analyzer.Shared;

[Serializable]
public sealed class ConfigurationEntry
{
    private TraceLevel? _errorLevel;
    public bool IsRule { get; set; }

    public string Id { get; set; }

    public bool? IsEnabled { get; set; }
    public bool DefaultIsEnabled { get; set; }

    public string Description { get; set; }

    public string Scope { get; set; }

    public string Recommendation { get; set; }
    public string DocumentationLink { get; set; }

    public TraceLevel? ErrorLevel
    {
        get => _errorLevel;
        set => SetErrorLevel(value, ref _errorLevel);
    }

    public TraceLevel DefaultErrorLevel { get; set; }
    
    /// <summary>
    /// Worked out on each read and left out of JSON, so only ErrorLevel and DefaultErrorLevel are
    /// stored.
    /// </summary>
    [JsonIgnore]
    public TraceLevel ResolvedErrorLevel => ErrorLevel ?? DefaultErrorLevel;

    /// <summary>
    /// Off counts as no override: with DefaultErrorLevel Warning, setting ErrorLevel to Off leaves
    /// it null and ResolvedErrorLevel returns Warning; any other value, null included, is stored as
    /// given. Because it is static and takes a ref, other fields can apply the same rule.
    /// </summary>
    public static void SetErrorLevel(TraceLevel? value, ref TraceLevel? errorLevel)
    {
        if (value == TraceLevel.Off)
        {
            errorLevel = null;
            return;
        }

        errorLevel = value;
    }

    public List<ConfigurationParameter> Parameters { get; set; } = new();
}
