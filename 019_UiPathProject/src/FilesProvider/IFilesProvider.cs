/*
 * Base contract for file providers: a provider is bound to a workflow project with SetProject and
 * exposes that project's file metadata.
 */
using System.Collections.Generic;
using UiPath.Project.ProjectData.Metadata;

namespace UiPath.Project.FilesProvider
{
    public interface IFilesProvider
    {
        void SetProject(IWorkflowProject project);

        IReadOnlyCollection<ProjectFileInfo> ProjectFilesInfo { get; }
    }
}
