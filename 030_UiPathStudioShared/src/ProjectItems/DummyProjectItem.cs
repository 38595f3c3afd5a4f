using UiPath.Studio.Contracts;

namespace UiPath.Studio.Shared.ProjectItems
{
    /// <summary>
    /// Serves to identify an IPersistableItem before it gets added to the project.
    /// To be deleted after the item has been added to the project (should not be present in Project.ProjectItems)
    /// </summary>
    public sealed class DummyProjectItem: ProjectItemBase
    {
        public DummyProjectItem(IPersistableItem persistableItem) 
            : base(null)
        {
            Location = persistableItem.FilePath;
        }
    }
}
