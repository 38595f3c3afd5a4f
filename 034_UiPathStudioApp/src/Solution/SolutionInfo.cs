/*
 * Holds a solution's workspace data: DocumentType is fixed to the Solution constant, while
 * SourceControl, Id and IsSnapshot are plain settable values.
 */
using UiPath.Studio.App.Project;
using UiPath.Studio.Contracts.Recents;

namespace UiPath.Studio.App.Solution;

public sealed class SolutionInfo : IDocumentInfoTag, IHasSourceControlTag, IWorkspaceInfo
{
    public const string SolutionDocumentType = "Solution";

    public string DocumentType => SolutionDocumentType;
    public string SourceControl { get; set; }
    public string Id { get; set; }
    public bool IsSnapshot { get; set; }
}
