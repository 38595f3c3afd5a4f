/*
 * Top node of the project tree. It has no parent, its Location is the folder that holds the
 * project file, and its Name is the project's display name. Renaming changes only that in-memory
 * name and reports success without touching the file system.
 */
using System;
using System.IO.Abstractions;
using System.Threading.Tasks;

using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.ProjectItems;
using UiPath.Studio.Shared.Interfaces;

namespace UiPath.Studio.Shared.ProjectItems
{
    public class RootProjectItem : ProjectItemBase
    {
        protected readonly FileSystemProjectItemEnumerator _projectItemEnumerator;
        protected readonly IProjectItemFactory _factory;
        protected readonly IExtendedFileSystem _fileSystem;
        protected readonly IProject _project;

        public RootProjectItem(
            FileSystemProjectItemEnumerator projectItemEnumerator,
            IProjectItemFactory factory,
            IExtendedFileSystem fileSystem,
            IProject project) : base(null)
        {
            _projectItemEnumerator = projectItemEnumerator;
            _factory = factory;
            _fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
            _project = project;

            Location = _fileSystem.Path.GetDirectoryName(_project.FilePath);
            Name = _project.DisplayName;
        }

        public override ProjectItemType ProjectItemType => ProjectItemType.Root;

        public override Task<bool> Rename(string newName)
        {
            // Callers that await the result see true at once, and nothing in this method can fail.
            Name = newName;

            return Task.FromResult(true);
        }
    }
}
