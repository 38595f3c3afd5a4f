/*
 * Root of the publish service chain: holds the project packager service, the workflow project
 * repository and a file system abstraction. Every other wrapper reaches it through one or more
 * BaseServices steps. Because file access goes through IFileSystem, a different file system can be
 * supplied instead of the disk.
 */
using System.IO.Abstractions;
using UiPath.Project;
using UiPath.Studio.ProjectPackager.Packager.Services;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    public class PublishProcessorServices
    {
        public PublishProcessorServices(IStudioProjectPackagerService projectPackagerService, IWorkflowProjectRepository workflowProjectRepository, IFileSystem fileSystem)
        {
            ProjectPackagerService = projectPackagerService;
            WorkflowProjectRepository = workflowProjectRepository;
            FileSystem = fileSystem;
        }

        public IStudioProjectPackagerService ProjectPackagerService { get; }

        public IWorkflowProjectRepository WorkflowProjectRepository { get; }

        public IFileSystem FileSystem { get; }
    }
}
