/*
 * JSON shapes for a workflow referenced from test-case metadata and for its arguments, written by
 * Newtonsoft under fixed property names with enums as their names. WorkflowArgInfo can be filled
 * from a WorkflowArgumentInfo, trimming the type name and mapping the direction enum.
 */
using System.Activities;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using UiPath.Studio.ActivitiesInformation;

namespace UiPath.Studio.ProjectPackager.Publish.Models.TestCasesMetadata;

internal class InvokedWorkflow
{
    /// <summary>
    /// These properties are internal, but their JsonProperty attributes make Newtonsoft include
    /// them.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    [JsonProperty("Type")]
    internal WorkflowType Type { get; set; }

    [JsonProperty("Name")]
    internal string Name { get; set; } = string.Empty;

    /// <summary>
    /// A null collection leaves "Arguments" out of the JSON entirely, unlike an empty one, which is
    /// written as [].
    /// </summary>
    [JsonProperty("Arguments", NullValueHandling = NullValueHandling.Ignore)]
    internal IReadOnlyCollection<WorkflowArgInfo>? ArgumentsInfos { get; set; }

    /// <summary>
    /// Null leaves "EntryPointId" out of the output.
    /// </summary>
    [JsonProperty("EntryPointId", NullValueHandling = NullValueHandling.Ignore)]
    internal Guid? EntryPointId { get; set; }
}

internal sealed class WorkflowArgInfo
{
    public WorkflowArgInfo()
    {
    }

    public WorkflowArgInfo(WorkflowArgumentInfo argumentInfo)
    {
        Name = argumentInfo.Name;
        // Keeps only the text before the first comma, e.g. "System.String, mscorlib" becomes
        // "System.String"; a name without a comma is kept whole.
        Type = argumentInfo.Type.Split(',').First();
        Direction = ConvertArgumentDirection(argumentInfo.Direction);
    }

    [JsonProperty("Name")]
    public string Name { get; set; } = string.Empty;

    [JsonProperty("Type")]
    public string Type { get; set; } = string.Empty;

    [JsonProperty("Direction")]
    [JsonConverter(typeof(StringEnumConverter))]
    public ArgDirection Direction { get; set; }

    /// <summary>
    /// In, Out and InOut map one to one; any other value becomes Unset.
    /// </summary>
    public static ArgDirection ConvertArgumentDirection(ArgumentDirection firstEnumValue)
    {
        return firstEnumValue switch
        {
            ArgumentDirection.In => ArgDirection.In,
            ArgumentDirection.Out => ArgDirection.Out,
            ArgumentDirection.InOut => ArgDirection.InOut,
            _ => ArgDirection.Unset,
        };
    }
}
