using System.Collections.Generic;
using System.Diagnostics;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using UiPath.Analyzer.Shared;

namespace UiPath.Studio.Analyzer.Rules.Configuration;

/// <summary>
/// A rules configuration file: the settings of each rule and counter, by id. Entries that a file
/// does not list keep their defaults.
/// </summary>
public sealed class RuleConfig
{
    public List<RuleEntry> Rules { get; set; } = [];
    public List<CounterEntry> Counters { get; set; } = [];
}

public sealed class RuleEntry : IRuleEntry
{
    public string RuleId { get; set; }
    public bool? IsEnabled { get; set; }
    public List<ParameterEntry> Parameters { get; set; } = [];

    [JsonConverter(typeof(StringEnumConverter))]
    public TraceLevel? ErrorLevel { get; set; }
}

public sealed class CounterEntry : ICounterEntry
{
    public string CounterId { get; set; }
    public bool? IsEnabled { get; set; }
    public List<ParameterEntry> Parameters { get; set; } = [];
}
