/*
 * Parameter name and value; the other three properties are JsonIgnore, so they are not written to
 * JSON and stay null when it is read back.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace UiPath.Analyzer.Shared;

[Serializable]
public sealed class ParameterEntry
{
    public string Name { get; set; }
    public string Value { get; set; }
    [JsonIgnore]
    public string ParameterLocalizedName { get; set; }
    [JsonIgnore]
    public string ConstraintRegex { get; set; }
    [JsonIgnore]
    public string DefaultValue { get; set; }
}
