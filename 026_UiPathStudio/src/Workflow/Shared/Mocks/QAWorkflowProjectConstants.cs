/*
 * Shared names for mock and data variation files, plus the icon resource keys for test-related
 * project items.
 */
namespace UiPath.Studio.Workflow.Shared.Mocks;

public static class QAWorkflowProjectConstants
{
    public const string LocalMockSettingsFileName = "local_mock_config.json";
    /// <summary>
    /// Suffix for mock file names; appended to Main it gives Main_mock.
    /// </summary>
    public const string MockFileNameSuffix = "_mock";
    public const string DataVariationMetadataFileName = "config.json";
    public const string SynchronizeMockIconUri = "SynchronizeMockIcon";
    public const string TestCasePublishableIconUri = "TestCasePublishableIcon";
    public const string DataDrivenTestCasePublishableIconUri = "DataDrivenTestCasePublishableIcon";
    public const string CreateTestDataQueueIconUri = "DataVariationQueueIcon";
}
