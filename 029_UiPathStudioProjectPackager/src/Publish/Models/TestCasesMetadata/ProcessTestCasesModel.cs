/*
 * Test-case metadata for a process project: the shared base fields plus the RPA package's name and
 * version. Each test case entry lists entry points, as name and id pairs, separately from other
 * workflows. All lists start empty, not null.
 */
using Newtonsoft.Json;
using UiPath.Project.ProjectData.Metadata;

namespace UiPath.Studio.ProjectPackager.Publish.Models.TestCasesMetadata;

internal class ProcessTestCasesModel : TestCasesModelBase
{
    [JsonProperty("TestCases")]
    internal List<ProcessTestCaseMetadata> TestCasesMetadata { get; set; } = new();

    [JsonProperty("RpaPackageName")]
    internal string RpaPackageName { get; set; } = string.Empty;

    [JsonProperty("RpaPackageVersion")]
    internal string RpaPackageVersion { get; set; } = string.Empty;

    /// <summary>
    /// Always Process, written under the base's "Type" key.
    /// </summary>
    internal override ProjectType ProjectType => ProjectType.Process;
}

internal class ProcessTestCaseMetadata : TestCaseMetadataBase
{
    public ProcessTestCaseMetadata()
    {
    }

    public ProcessTestCaseMetadata(TestCaseFileInfo fileInfo) : base(fileInfo)
    {
    }

    [JsonProperty("RpaPackageEntryPoints")]
    internal List<RpaPackageEntryPoint> RpaPackageEntryPoints { get; set; } = new();

    /// <summary>
    /// The property is named for non-entry-point workflows, but the JSON key is just
    /// "RpaWorkflows".
    /// </summary>
    [JsonProperty("RpaWorkflows")]
    internal List<WorkflowInfo> NonEntryPointRpaWorkflows { get; set; } = new();
}

internal class RpaPackageEntryPoint
{
    [JsonProperty("WorkflowName")]
    internal string WorkflowName { get; set; } = string.Empty;

    [JsonProperty("Id")]
    internal Guid Id { get; set; } = Guid.Empty;
}
