/*
 * Workspace data: a settable identifier and a snapshot flag.
 */
namespace UiPath.Studio.App.Project;

public interface IWorkspaceInfo
{
    string Id { get; set; }
    bool IsSnapshot { get; set; }
}
