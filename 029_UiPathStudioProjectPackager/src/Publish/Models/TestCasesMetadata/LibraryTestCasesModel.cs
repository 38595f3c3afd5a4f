/*
 * Test-case metadata for a library project: the shared base fields plus the library package's name
 * and version. Each test case entry adds lists of library activities and library workflows, with
 * every list starting empty rather than null.
 */
using Newtonsoft.Json;
using UiPath.Project.ProjectData.Metadata;

namespace UiPath.Studio.ProjectPackager.Publish.Models.TestCasesMetadata;

internal class LibraryTestCasesModel : TestCasesModelBase
{
    [JsonProperty("TestCases")]
    internal List<LibraryTestCaseMetadata> TestCasesMetadata { get; set; } = new();

    [JsonProperty("LibraryPackageName")]
    internal string LibraryPackageName { get; set; } = string.Empty;

    [JsonProperty("LibraryPackageVersion")]
    internal string LibraryPackageVersion { get; set; } = string.Empty;

    /// <summary>
    /// Fixed per subclass; the base serializes it as "Type", so library output always reads
    /// "Library".
    /// </summary>
    internal override ProjectType ProjectType => ProjectType.Library;
}

internal class LibraryTestCaseMetadata : TestCaseMetadataBase
{
    public LibraryTestCaseMetadata()
    {
    }

    /// <summary>
    /// The base constructor copies the test case id and file name from fileInfo.
    /// </summary>
    public LibraryTestCaseMetadata(TestCaseFileInfo fileInfo) : base(fileInfo)
    {
    }

    [JsonProperty("LibraryActivities")]
    internal List<WorkflowInfo> LibraryActivities { get; set; } = new();

    [JsonProperty("LibraryWorkflows")]
    internal List<WorkflowInfo> LibraryWorkflows { get; set; } = new();
}
