using UiPath.Studio.Plugin.Workflow.Contracts.Testing.Mocking;

namespace UiPath.Studio.Plugin.Workflow.Shared.Mocks.Models;

/// <summary>
/// Mock config file data model
/// </summary>
public sealed class MockingSettings
{
    /// <summary>
    /// The list of mock info entries
    /// </summary>
    public List<MockInfo> MockedWorkflows { get; set; } = null!;
}
