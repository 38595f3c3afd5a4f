using UiPath.Project;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.Shared.Extensions;

namespace UiPath.Studio.Plugin.Workflow.Shared.Extensions;

/// <summary>
/// Extensions related to project item model
/// </summary>
public static class WorkflowProjectExtensions
{
    /// <summary>
    /// Gets all workflow files of the project that are not ignored.
    /// </summary>
    /// <param name="project"></param>
    public static IReadOnlyCollection<string> GetAllNotIgnoredWorkflowFiles(this IWorkflowProjectModel project) =>
        project.GetAllWorkflowFiles(item => item is IWorkflowFileProjectItem { IsIgnored: false });
    
    /// <summary>
    /// Looks into the root for project items that have the given predicate specified.
    /// </summary>
    public static IEnumerable<string> GetFilteredProjectItems(this IWorkflowProjectModel project, Predicate<IProjectItem> predicate)
        => project.Root.GetProjectItems(predicate).Select(wf => wf.Location).AsEnumerable();
    
    /// <summary>
    /// Only workflow file items with a workflow extension are kept; the filter adds a further
    /// condition on top and never widens the set.
    /// </summary>
    public static IReadOnlyCollection<string> GetAllWorkflowFiles(IWorkflowProjectModel project, Func<IProjectItem, bool>? filter = null)
    {
        // With no filter, every workflow file item with a workflow extension is returned.
        filter ??= _ => true;
        
        bool ProjectItemPredicate(IProjectItem item) => item is IWorkflowFileProjectItem wf &&
                                                          wf.Location.HasWorkflowExtension() &&
                                                          filter(wf);

        // Materialized so the result is a fixed snapshot, not re-evaluated against later project
        // changes.
        return GetFilteredProjectItems(project, ProjectItemPredicate).ToList();
    }
    
    /// <summary>
    /// Same selection as GetAllWorkflowFiles, but returns the items instead of their locations.
    /// </summary>
    public static IReadOnlyCollection<IWorkflowFileProjectItem> GetAllWorkflowFileItems(IWorkflowProjectModel project, Func<IProjectItem, bool>? filter = null)
    {
        filter ??= _ => true;
        
        bool ProjectItemPredicate(IProjectItem item) => item is IWorkflowFileProjectItem wf &&
                                                          wf.Location.HasWorkflowExtension() &&
                                                          filter(wf);

        return project.Root.GetProjectItems(ProjectItemPredicate).OfType<IWorkflowFileProjectItem>().ToList();
    }

    /// <summary>
    /// Get a list of ignored files for the <see cref="project"/>
    /// </summary>
    public static IEnumerable<string> GetIgnoredFiles(this IWorkflowProject? project)
    {
        // A null project is treated as having no ignored files, so callers need no null check.
        if (project is null)
        {
            return Enumerable.Empty<string>();
        }

        var ignoredFiles = new List<string>();

        // Only the process options' ignored list is read; a missing options chain gives an empty
        // list.
        if (project.DesignOptions?.ProcessOptions?.IgnoredFiles is { } processIgnoredFiles)
        {
            ignoredFiles.AddRange(processIgnoredFiles);
        }

        return ignoredFiles;
    }
    
    /// <summary>
    /// Returns true if the project contains test automation items.
    /// </summary>
    /// <param name="project">The project to check.</param>
    /// <returns>True if the project contains test automation items, false otherwise.</returns>
    public static bool ContainsTestAutomationItems(this IProject project, IEnumerable<IDocument>? documents)
    {
        // Without open documents there is nothing to match, so the project tree is not walked.
        if (documents == null || !documents.Any())
        {
            return false;
        }

        // Path match is exact and case-sensitive, so a casing difference between document and item
        // path is not a match.
        return project.Root.GetProjectItems(a => a is ITestItem)
                      .Any(a => documents.Any(x => x.FilePath == a.Location));
    }
}
