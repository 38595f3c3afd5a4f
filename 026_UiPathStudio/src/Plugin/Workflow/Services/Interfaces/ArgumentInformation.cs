/*
 * Describes one workflow argument as a data object. Its label, hint, widget, required-flag and
 * list-item properties go to JSON through Newtonsoft, while Direction and Type do not.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace UiPath.Studio.Plugin.Workflow.Services.Interfaces;

[Serializable]
public sealed class ArgumentInformation
{
    public string Name { get; set; }
    public string DisplayName { get; set; }
    public string Category { get; set; }
    public string Tooltip { get; set; }
    public string Placeholder { get; set; }
    public string Widget { get; set; }
    public bool IsRequired { get; set; }
    public bool IsPrincipal { get; set; }
    public List<string> DataSourceItems { get; set; }
    
    /// <summary>
    /// JsonIgnore keeps Direction and Type out of serialized JSON, so they are not restored after a
    /// JSON round trip.
    /// </summary>
    [JsonIgnore]
    public System.Activities.ArgumentDirection Direction { get; set; }
    [JsonIgnore]
    public System.Type Type { get; set; }
}
