/*
 * The top node of a project tree: it has no parent, is located at the directory holding the
 * project file and takes the project's display name. Rename only updates that name in memory and
 * reports success. The enumerator, factory, file system and project are kept in protected fields
 * for derived types.
 */
using System;
using System.Threading.Tasks;
using UiPath.Studio.App.Desktop.ProjectItems.Interfaces;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.FileSystem;
using UiPath.Studio.Contracts.Project;

namespace UiPath.Studio.App.Desktop.ProjectItems;

public class RootProjectItem : ProjectItemBase
{
    protected readonly IFileSystemProjectItemEnumerator _projectItemEnumerator;
    protected readonly IProjectItemFactory _factory;
    protected readonly IExtendedFileSystem _fileSystem;
    protected readonly IProject _project;

    public RootProjectItem(
        IFileSystemProjectItemEnumerator projectItemEnumerator,
        IProjectItemFactory factory,
        IExtendedFileSystem fileSystem,
        IProject project)
        : base(null)
    {
        _projectItemEnumerator = projectItemEnumerator;
        _factory = factory;
        // The file system is checked before its first use below.
        _fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
        _project = project;
        Location = _fileSystem.Path.GetDirectoryName(project.FilePath);
        Name = project.DisplayName;
    }

    public override ProjectItemType ProjectItemType => ProjectItemType.ProjectRoot;

    public override Task<bool> Rename(string newName)
    {
        Name = newName;

        return Task.FromResult(true);
    }
}
