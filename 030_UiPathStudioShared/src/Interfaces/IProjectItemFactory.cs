/*
 * Factory for the nodes of a project tree: the root, files, folders, dependency and web service
 * collections, and their entries. Every method except the root one takes the parent item that the
 * new node belongs under.
 */
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Packaging;
using UiPath.Studio.Shared.ProjectItems;

namespace UiPath.Studio.Shared.Interfaces
{
    public interface IProjectItemFactory
    {
        RootProjectItem CreateRootProjectItem();

        FileProjectItem CreateFileProjectItem(IProjectItem parent, string path);

        FolderProjectItem CreateFolderProjectItem(IProjectItem parent, string path);

        DependencyCollectionProjectItem CreateDependencyCollectionProjectItem(IProjectItem parent);

        DependencyProjectItem CreateDependencyProjectItem(IProjectItem parent, ProjectPackage projectPackage);

        /// <summary>
        /// Builds a dependency from separate values instead of a ProjectPackage, including whether
        /// it was resolved and the resolved version.
        /// </summary>
        DependencyProjectItem CreateDependencyProjectItem(IProjectItem parent, string packageId, string versionRange, string MinVersion, bool isResolved, string resolvedVersion);

        WebServiceProjectItem CreateWebServiceProjectItem(IProjectItem parent, ProjectWebService projectWebService);

        WebServiceCollectionProjectItem CreateWebServiceCollectionProjectItem(IProjectItem parent);
    }
}
