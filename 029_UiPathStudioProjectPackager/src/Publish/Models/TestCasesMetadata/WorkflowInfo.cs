/*
 * A workflow name wrapped in an object, serialized as "WorkflowName".
 */
using Newtonsoft.Json;

namespace UiPath.Studio.ProjectPackager.Publish.Models.TestCasesMetadata;

internal class WorkflowInfo
{
    [JsonProperty("WorkflowName")]
    internal string WorkflowName { get; set; } = string.Empty;
}
