/*
 * Kinds of project item change: renamed or deleted.
 */
namespace UiPath.Studio.Contracts
{
    public enum ProjectItemChangeType
    {
        Renamed,
        Deleted
    }
}
