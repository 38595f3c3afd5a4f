/*
 * Fields shared by every test case entry. Built from a TestCaseFileInfo, AutomationId takes
 * TestCaseId and TestCaseName takes FileName.
 */
using Newtonsoft.Json;
using UiPath.Project.ProjectData.Metadata;

namespace UiPath.Studio.ProjectPackager.Publish.Models.TestCasesMetadata;

internal abstract class TestCaseMetadataBase
{
    [JsonProperty("TestCaseName")]
    internal string TestCaseName { get; set; } = string.Empty;

    [JsonProperty("AutomationId")]
    internal Guid AutomationId { get; set; } = Guid.Empty;

    public TestCaseMetadataBase()
    {
    }

    public TestCaseMetadataBase(TestCaseFileInfo fileInfo)
    {
        AutomationId = fileInfo.TestCaseId;
        TestCaseName = fileInfo.FileName;
    }
}
