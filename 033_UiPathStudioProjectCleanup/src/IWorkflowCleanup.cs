/*
 * Contract for cleaning up a single workflow file asynchronously, reporting the outcome as a
 * ReferencesAnalyzeResult.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Studio.Contracts.CodeAnalysis;

namespace UiPath.Studio.ProjectCleanup
{
    public interface IWorkflowCleanup
    {
        /// <summary>
        /// Both optional parameters default to null, so implementations must work when no missing
        /// references or cancellation token are passed.
        /// </summary>
        Task<ReferencesAnalyzeResult> Clean(
            string workflowFilePath,
            IEnumerable<string> missingReferences = null,
            CancellationToken? cancellationToken = default);
    }
}
