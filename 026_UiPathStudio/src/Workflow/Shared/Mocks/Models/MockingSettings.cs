/*
 * Models for the mock configuration: the shared list of mock/source pairs and the per-machine hash
 * kept apart from it.
 */
using Newtonsoft.Json;

namespace UiPath.Studio.Workflow.Shared.Mocks.Models
{
    /// <summary>
    /// Value type of the local overrides dictionary, which is keyed by mock file path.
    /// </summary>
    public sealed class LocalMockInfo
    {
        public string SourceWorkflowHash { get; set; }

        public static LocalMockInfo FromMockInfo(MockInfo mockInfo)
        {
            return new LocalMockInfo { SourceWorkflowHash = mockInfo.SourceWorkflowHash };
        }
    }

    public sealed class MockInfo
    {
        public string MockFilePath { get; set; }
        public string SourceWorkflowPath { get; set; }

        /// <summary>
        /// Kept out of serialized `MockInfo`; the reader fills it from the local overrides file
        /// instead.
        /// </summary>
        [JsonIgnore]
        public string SourceWorkflowHash { get; set; }

        public MockInfo(string mockFilePath, string mockedFilePath, string sourceWorkflowHash)
        {
            MockFilePath = mockFilePath;
            SourceWorkflowPath = mockedFilePath;
            SourceWorkflowHash = sourceWorkflowHash;
        }
    }

    public sealed class MockingSettings
    {
        public List<MockInfo> MockedWorkflows { get; set; }
    }
}
