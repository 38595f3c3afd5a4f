/*
 * Cleans workflow files by getting a cleanup object for each file from the workflow cleanup
 * factory, which is rebuilt on every call with a database query service from the supplied
 * function. CleanupWorkflow handles a single file with caller-supplied missing references and a
 * cancellation token, and returns the analysis result. The two batch methods share one private
 * loop that cleans files one after another and merges the unavailable namespaces reported by every
 * file into a single set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Studio.Contracts.CodeAnalysis;
using UiPath.Studio.DataBaseServer.Shared.Services;
using UiPath.Studio.Workflow.Shared.ProjectCleanup;

namespace UiPath.Studio.ProjectCleanup
{
    public class CleanupService : ICleanupService
    {
        public delegate ICleanupService Factory(Func<IDataBaseQueryService> dataBaseService);

        private readonly IWorkflowCleanupFactory.Factory _workflowCleanupFactory;
        private readonly Func<IDataBaseQueryService> _dataBaseService;

        public CleanupService(IWorkflowCleanupFactory.Factory workflowCleanupFactoryFunc, Func<IDataBaseQueryService> dataBaseService)
        {
            _workflowCleanupFactory = workflowCleanupFactoryFunc;
            _dataBaseService = dataBaseService;
        }

        /// <summary>
        /// Only completion is exposed here; the merged namespace collection from the shared loop is
        /// discarded.
        /// </summary>
        public Task CleanupWorkflowsAsync(IEnumerable<string> workflows)
        {
            return CleanupWorkflowsAsyncInternal(workflows);
        }

        public async Task<ReferencesAnalyzeResult> CleanupWorkflow(string workflowFilePath, IReadOnlyCollection<string> missingReferences, CancellationToken cancellationToken)
        {
            var workflowDefinitionCleanup = _workflowCleanupFactory.Invoke(_dataBaseService.Invoke()).CreateWorkflowCleanup(workflowFilePath);
            return await workflowDefinitionCleanup.Clean(workflowFilePath, missingReferences, cancellationToken);
        }

        public Task<IEnumerable<string>> CleanupWorkflowsSilently(IEnumerable<string> workflows)
        {
            return CleanupWorkflowsAsyncInternal(workflows);
        }

        private async Task<IEnumerable<string>> CleanupWorkflowsAsyncInternal(IEnumerable<string> workflows)
        {
            var unavailableNamespaces = new HashSet<string>();
            foreach (var file in workflows)
            {
                // A new factory and cleanup object are made for each file because a cleanup stores
                // per-file state in its fields; files for which no cleanup is created are skipped.
                var workflowDefinitionCleanup = _workflowCleanupFactory.Invoke(_dataBaseService.Invoke()).CreateWorkflowCleanup(file);
                if (workflowDefinitionCleanup != null)
                {
                    // Awaiting inside the loop processes files in enumeration order, one at a
                    // time; Clean returns null when the workflow cannot be read or fails, and such
                    // files contribute nothing.
                    var result = await workflowDefinitionCleanup.Clean(file);

                    var resultUnavailableNamespaces = result?.UnavailableNamespaces;
                    // Skips null results as well as empty namespace lists.
                    if (resultUnavailableNamespaces?.Any() != true)
                        continue;

                    foreach (var ns in result.UnavailableNamespaces)
                        unavailableNamespaces.Add(ns);
                }
            }
            // The set removes duplicates, so two files that both report the same namespace give
            // one entry.
            return unavailableNamespaces.ToArray();
        }
    }
}
