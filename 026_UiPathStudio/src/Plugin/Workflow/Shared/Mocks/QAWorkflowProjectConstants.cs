namespace UiPath.Studio.Plugin.Workflow.Shared.Mocks
{
    /// <summary>
    /// Provides QA Workflow project constants.
    /// </summary>
    public static class QAWorkflowProjectConstants
    {
        /// <summary>
        /// Gets the local mock settings file name.
        /// </summary>
        public const string LocalMockSettingsFileName = "local_mock_config.json";

        /// <summary>
        /// Gets the mock file name suffix.
        /// </summary>
        /// <remarks>The Mock file name uses the following pattern: 'myMock_mock.xamlx'</remarks>
        public const string MockFileNameSuffix = "_mock";

        /// <summary>
        /// Gets the data variation metadata file's name.
        /// </summary>
        public const string DataVariationMetadataFileName = "config.json";

        /// <summary>
        /// Gets the synchronize mock items icon uri.
        /// </summary>
        public const string SynchronizeMockIconUri = "SynchronizeMockIcon";

        /// <summary>
        /// Gets the test case publishable items icon uri.
        /// </summary>
        public const string TestCasePublishableIconUri = "TestCasePublishableIcon";

        /// <summary>
        /// Gets the data driven test case publishable items icon uri.
        /// </summary>
        public const string DataDrivenTestCasePublishableIconUri = "DataDrivenTestCasePublishableIcon";

        /// <summary>
        /// Gets the create test data queue icon uri.
        /// </summary>
        public const string CreateTestDataQueueIconUri = "DataVariationQueueIcon";
    }
}
