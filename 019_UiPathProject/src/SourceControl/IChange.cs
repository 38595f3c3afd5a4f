/*
 * One pending change: its local path, a description and its status.
 */
namespace UiPath.Project.SourceControl
{
    public interface IChange
    {
        string LocalItemPath { get; }
        string Description { get; }
        Status Status { get; }
    }
}
