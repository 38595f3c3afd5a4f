/*
 * Contract for querying a project's mock workflows. InitializeProject and Unload bracket a
 * project, and ReloadMocksInformation refreshes it. The other members classify paths as mocks,
 * mock folders or config files, map workflows to their mocks, and compare workflow hashes.
 */
using UiPath.Studio.Workflow.Shared.Mocks.Models;

namespace UiPath.Studio.Workflow.Shared.Mocks.Interfaces;

public interface IMockingSettingsReader
{
    void InitializeProject(string projectFilePath);
    void Unload();

    IEnumerable<MockInfo> MockedWorkflows { get; }

    IEnumerable<string> GetMocksForWorkflow(string filePath);

    MockInfo GetMockInfoForMock(string filePath);
    bool IsMock(string filePath);
    bool IsMockFolder(string folderPath);
    bool HasMocks(string filePath);

    IEnumerable<string> GetMocksFilePaths(string projectPath);

    IEnumerable<string> GetMockSourcesPaths();

    string GetMockSettingsFilePath(string projectPath);

    void ReloadMocksInformation();

    bool IsMockConfigFile(string filePath);
    string ComputeWorkflowHash(string originalWorkflowPath);
    /// <summary>
    /// Takes a hash such as one from ComputeWorkflowHash and returns the mocks whose stored hash
    /// differs from it.
    /// </summary>
    IEnumerable<string> GetMocksWithDifferentWorkflowHash(string originalWorkflowPath, string sourceWorkflowHash);
}
