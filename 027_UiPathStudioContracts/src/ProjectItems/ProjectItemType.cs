/*
 * Classifies project tree items as the root, references, folders, files, web services or custom
 * entries.
 */
namespace UiPath.Studio.Contracts.ProjectItems
{
    public enum ProjectItemType
    {
        ProjectRoot,
        ReferenceCollection,
        Reference,
        Folder,
        File,
        WebServiceCollection,
        WebService,
        Custom
    }
}
