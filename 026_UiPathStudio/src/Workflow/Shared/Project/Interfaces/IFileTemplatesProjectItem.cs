using UiPath.Studio.Contracts;

namespace UiPath.Studio.Workflow.Shared.Project.Interfaces
{
    /// <summary>
    /// The project tree node of the file templates folder (.templates).
    /// </summary>
    public interface IFileTemplatesProjectItem : IProjectItem
    {
    }
}
