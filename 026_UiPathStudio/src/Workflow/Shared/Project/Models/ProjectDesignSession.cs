/*
 * Mutable state for one project design session: framework, open and selected files, a pending
 * activity insertion and newly added packages.
 */
using UiPath.NuGet;
using UiPath.Shared;

namespace UiPath.Studio.Workflow.Shared.Project.Models;

public class ProjectDesignSession
{
    public string ProjectId { get; set; }
    public TargetFramework TargetFramework { get; set; }
    public HashSet<string> OpenedFilesPaths { get; set; } = new();
    public string SelectedFilePath { get; set; }
    public string AddedActivityFullyQualifiedName { get; set; }
    public string InsertParentIdRef { get; set; }
    public int InsertPositionIndex { get; set; }
    public HashSet<Package> NewPackages { get; set; } = new();

    /// <summary>
    /// True only when both the activity name and the parent id reference are non-empty;
    /// InsertPositionIndex is not checked, so zero passes.
    /// </summary>
    public bool HasValidActivity
    {
        get
        {
            if (string.IsNullOrEmpty(this.AddedActivityFullyQualifiedName))
            {
                return false;
            }

            if (string.IsNullOrEmpty(this.InsertParentIdRef))
            {
                return false;
            }

            return true;
        }
    }
}
