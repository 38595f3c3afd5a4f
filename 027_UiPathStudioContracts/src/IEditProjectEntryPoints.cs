/*
 * Adds or removes a project entry point by file path, returning the affected EntryPoint.
 */
namespace UiPath.Studio.Contracts
{
    public interface IEditProjectEntryPoints
    {
        UiPath.Project.ProjectData.EntryPoint AddEntryPoint(string filePath, System.Guid id);

        UiPath.Project.ProjectData.EntryPoint RemoveEntryPoint(string filePath);
    }
}
