/*
 * Cleans up workflows. A single workflow is cleaned against given missing references and yields an
 * analysis result. Batches run asynchronously, or silently and return strings.
 */
using UiPath.Studio.Contracts.CodeAnalysis;

namespace UiPath.Studio.Workflow.Shared.ProjectCleanup;

public interface ICleanupService
{
    Task<ReferencesAnalyzeResult> CleanupWorkflow(string workflowFilePath, IReadOnlyCollection<string> missingReferences, CancellationToken cancellationToken);

    Task CleanupWorkflowsAsync(IEnumerable<string> workflows);

    Task<IEnumerable<string>> CleanupWorkflowsSilently(IEnumerable<string> workflows);
}
