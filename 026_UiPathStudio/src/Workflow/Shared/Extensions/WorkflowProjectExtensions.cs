/*
 * Query helpers over a project's item tree. GetFilteredProjectItems is the base: it returns the
 * locations of items matching a predicate. GetAllWorkflowFiles narrows that to workflow file items
 * with a workflow extension, plus an optional filter. GetAllNotIgnoredWorkflowFiles supplies a
 * filter that drops ignored items. GetAllWorkflowFileItems applies the same checks but returns the
 * items themselves. ContainsTestAutomationItems reports whether any given document's path matches
 * a test item's location.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.Contracts.Utils;
using UiPath.Studio.Plugin.Workflow.Contracts.Project.ProjectItems;
using UiPath.Studio.Shared.Extensions;

namespace UiPath.Studio.Workflow.Shared.Extensions
{
    public static class WorkflowProjectExtensions
    {
        /// <summary>
        /// Only items whose IsIgnored is exactly false pass; a failed cast yields null, which is
        /// not equal to false.
        /// </summary>
        public static IReadOnlyCollection<string> GetAllNotIgnoredWorkflowFiles(this IWorkflowProjectModel project) =>
            project.GetAllWorkflowFiles(item => (item as IWorkflowFileProjectItem)?.IsIgnored == false);

        /// <summary>
        /// Deferred: the tree is queried each time the result is enumerated.
        /// </summary>
        public static IEnumerable<string> GetFilteredProjectItems(this IWorkflowProjectModel project, Predicate<IProjectItem> predicate) =>
            project.Root.GetProjectItems(predicate).Select(wf => wf.Location).AsEnumerable();

        /// <summary>
        /// A null filter accepts every workflow file item; the result is materialized with ToList.
        /// </summary>
        public static IReadOnlyCollection<string> GetAllWorkflowFiles(IWorkflowProjectModel project, Func<IProjectItem, bool> filter = null)
        {
            if (filter is null)
            {
                filter = _ => true;
            }

            return GetFilteredProjectItems(project, item =>
                    item is IWorkflowFileProjectItem xamlItem &&
                    item.Location.HasWorkflowExtension() &&
                    filter(xamlItem))
                .ToList();
        }

        public static IReadOnlyCollection<IWorkflowFileProjectItem> GetAllWorkflowFileItems(IWorkflowProjectModel project, Func<IProjectItem, bool> filter = null)
        {
            if (filter is null)
            {
                filter = _ => true;
            }

            return project.Root.GetProjectItems(item =>
                        item is IWorkflowFileProjectItem
                        && item.Location.HasWorkflowExtension()
                        && filter(item))
                    .OfType<IWorkflowFileProjectItem>()
                    .ToList();
        }

        public static bool ContainsTestAutomationItems(this IProject project,
            IEnumerable<IDocument> documents)
        {
            // Null or empty documents return false without walking the project tree.
            if (documents is null || !documents.Any())
            {
                return false;
            }

            var testItemsLocation = project.Root.GetProjectItems(a => a is ITestItem);

            // Paths must match by exact, case-sensitive string equality, and the documents are
            // re-enumerated for each test item.
            return testItemsLocation.Any(a => documents.Any(x => x.FilePath == a.Location));
        }
    }
}
