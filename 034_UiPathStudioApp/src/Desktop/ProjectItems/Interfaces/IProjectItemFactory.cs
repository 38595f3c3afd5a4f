using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Packaging;

namespace UiPath.Studio.App.Desktop.ProjectItems.Interfaces;

public interface IProjectItemFactory
{
    RootProjectItem CreateRootProjectItem();

    /// <summary>
    ///     Create a new file
    /// </summary>
    IProjectItem CreateFileProjectItem(IProjectItem parent, string path);

    /// <summary>
    ///     Create a new folder
    /// </summary>
    IProjectItem CreateFolderProjectItem(IProjectItem parent, string path);

    /// <summary>
    ///     Create a DependencyCollectionProjectItem
    /// </summary>
    DependencyCollectionProjectItem CreateDependencyCollectionProjectItem(IProjectItem parent);

    /// <summary>
    ///     Creates a DependencyProjectItem
    /// </summary>
    DependencyProjectItem CreateDependencyProjectItem(IProjectItem parent, ProjectPackage projectPackage);

    DependencyProjectItem CreateDependencyProjectItem(IProjectItem parent,   string  packageId,
                                                      string       versionRange, string MinVersion,
                                                      bool         isResolved,   bool    isNetCorePlatformPackage,
                                                      string       resolvedVersion, bool hasMissingDependencies);

    /// <summary>
    ///     Creates a WebServiceProjectItem
    /// </summary>
    WebServiceProjectItem CreateWebServiceProjectItem(IProjectItem parent, IWebServiceReference projectWebService);

    /// <summary>
    ///     Creates a WebServiceCollectionProjectItem
    /// </summary>
    WebServiceCollectionProjectItem CreateWebServiceCollectionProjectItem(IProjectItem parent);
}
