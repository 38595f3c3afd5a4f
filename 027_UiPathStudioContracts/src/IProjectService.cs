/*
 * Manages the current project through opening, updating, saving, closing and publishing, building
 * on the factory collection for projects and a service repository. Events mark each stage, and
 * ProjectOpening and ProjectSaved use AsyncEventHandler rather than EventHandler.
 * ProjectEditDenied carries the IIsEditingAllowedResult, and ProjectOpenFailed carries the
 * FileInfoBase in OperationFailedArgs.
 */
using System;
using System.IO.Abstractions;
using System.Threading.Tasks;
using UiPath.Shared;
using UiPath.Studio.Contracts.Publish;

namespace UiPath.Studio.Contracts
{
    public interface IProjectService : IFactoryCollection<IProject, IProjectFactory, IProjectTemplate>, IServiceRepository
    {
        IProject CurrentProject { get; }

        event EventHandler ProjectClosed;

        event EventHandler<IIsEditingAllowedResult> ProjectEditDenied;
        event AsyncEventHandler<FileInfoArgs> ProjectOpening;

        /// <summary>
        /// Event that fires if opening a project has failed.
        /// </summary>
        event EventHandler<OperationFailedArgs<FileInfoBase>> ProjectOpenFailed;

        event EventHandler ProjectOpened;
        event EventHandler ProjectUpdated;
        event EventHandler ProjectUpdating;
        event AsyncEventHandler<EventArgs> ProjectSaved;

        bool CanEditProject();

        void CloseCurrentProject();

        IProjectItem GetProjectItemForDocument(IDocument document);

        /// <summary>
        /// Takes a start path and a recursion flag, and returns the project file path as a string.
        /// </summary>
        string LookupProjectFile(string startPath, bool searchRecursively);

        Task Publish(IPublishSettings settings);

        /// <summary>
        /// reloadFromDisk defaults to false, so a plain call does not request a reload from disk.
        /// </summary>
        Task ReloadCurrentProject(bool reloadFromDisk = false);

        Task InitializeNewProject(IProject newProject, OpenInformation openInfo);
    }
}
