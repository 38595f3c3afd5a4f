/*
 * Holds a mock's source workflow hash; FromMockInfo builds one by copying that single value from a
 * MockInfo.
 */
using UiPath.Studio.Plugin.Workflow.Contracts.Testing.Mocking;

namespace UiPath.Studio.Plugin.Workflow.Testing.Contracts.Mocking.Models
{
    public sealed class LocalMockInfo
    {
        public string SourceWorkflowHash { get; set; }

        public static LocalMockInfo FromMockInfo(MockInfo mockInfo)
        {
            return new LocalMockInfo { SourceWorkflowHash = mockInfo.SourceWorkflowHash };
        }
    }
}
