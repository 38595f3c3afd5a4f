/*
 * Factory for project tree items, bound to one project. It hands every item the same file system,
 * package dependency service and enumerator, and passes itself to items that create children of
 * their own. The enumerator is built in the constructor and filters both files and folders with
 * ShouldAddFileOrFolder, which drops hidden and temporary entries. Subclasses can override any
 * Create method, and the enumerator uses those overrides because it calls back into this factory.
 */
using System;
using System.IO;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Interfaces;
using UiPath.Studio.Contracts.Packaging;
using UiPath.Studio.Shared.Interfaces;

namespace UiPath.Studio.Shared.ProjectItems
{
    public class ProjectItemFactoryBase<TProject> : IProjectItemFactory where TProject : IProject
    {
        protected readonly TProject _project;

        protected readonly IExtendedFileSystem _extendedFileSystem;
        protected readonly FileSystemProjectItemEnumerator _projectItemEnumerator;
        protected readonly IPackageDependenciesService _packageDependenciesService;

        public ProjectItemFactoryBase(IExtendedFileSystem extendedFileSystem, IPackageDependenciesService packageDependenciesService, TProject project)
        {
            _extendedFileSystem = extendedFileSystem;
            _packageDependenciesService = packageDependenciesService;
            _project = project;

            // This runs from the constructor, so an override executes before a derived class's
            // constructor body has assigned that class's own fields. The base fields are already
            // set, because they are assigned above.
            _projectItemEnumerator = GetProjectItemEnumerator();
        }

        public virtual RootProjectItem CreateRootProjectItem()
        {
            return new RootProjectItem(_projectItemEnumerator, this, _extendedFileSystem, _project);
        }

        public virtual FileProjectItem CreateFileProjectItem(IProjectItem parent, string path)
        {
            // Created without a canModify predicate, so these items report CanModify true.
            return new FileProjectItem(_extendedFileSystem, parent, path);
        }

        public virtual FolderProjectItem CreateFolderProjectItem(IProjectItem parent, string path)
        {
            // Also created without a predicate, so folders built here are always modifiable.
            return new FolderProjectItem(_projectItemEnumerator, _extendedFileSystem, parent, path);
        }

        public virtual DependencyCollectionProjectItem CreateDependencyCollectionProjectItem(IProjectItem parent)
        {
            return new DependencyCollectionProjectItem(this, parent, _project);
        }

        public virtual DependencyProjectItem CreateDependencyProjectItem(IProjectItem parent, ProjectPackage projectPackage)
        {
            return new DependencyProjectItem(this, parent, _packageDependenciesService, projectPackage);
        }

        public virtual DependencyProjectItem CreateDependencyProjectItem(IProjectItem parent, string packageId, string versionRange, string minVersion, bool isResolved, string resolvedVersion)
        {
            return new DependencyProjectItem(this, parent, _packageDependenciesService, packageId, versionRange, minVersion, isResolved, resolvedVersion);
        }

        public virtual WebServiceCollectionProjectItem CreateWebServiceCollectionProjectItem(IProjectItem parent)
        {
            return new WebServiceCollectionProjectItem(parent, _extendedFileSystem, this, _project);
        }

        public virtual WebServiceProjectItem CreateWebServiceProjectItem(IProjectItem parent, ProjectWebService projectWebService)
        {
            return new WebServiceProjectItem(parent, this, projectWebService);
        }

        protected virtual FileSystemProjectItemEnumerator GetProjectItemEnumerator()
        {
            // The same predicate serves as both the file and the folder filter. Because it is
            // passed as a method group, a subclass override of ShouldAddFileOrFolder is the one
            // used.
            return new FileSystemProjectItemEnumerator(_extendedFileSystem, this,
                ShouldAddFileOrFolder,
                ShouldAddFileOrFolder);
        }

        protected virtual bool ShouldAddFileOrFolder(string path)
        {
            try
            {
                // An entry flagged Hidden or Temporary is skipped, and so is any entry whose
                // attributes cannot be read.
                FileAttributes attributes = _extendedFileSystem.File.GetAttributes(path);

                if (attributes.HasFlag(FileAttributes.Hidden) ||
                    attributes.HasFlag(FileAttributes.Temporary))
                {
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                // The failing path is attached to the exception and traced, and the entry is left
                // out so one unreadable path does not abort the whole listing.
                e.SetContext(new System.Collections.Generic.Dictionary<string, string>
                {
                    { "path", path }
                });
                System.Diagnostics.Trace.TraceError(e.ToStringWithContext());
                return false;
            }
        }
    }
}
