using UiPath.Studio.Contracts;

namespace UiPath.Studio.Plugin.Workflow.Shared.Project.Interfaces
{
    /// <summary>
    /// A file of a library project whose location the library's package takes as a source file.
    /// </summary>
    public interface ILibraryFileProjectItem : IProjectItem
    {
    }
}
