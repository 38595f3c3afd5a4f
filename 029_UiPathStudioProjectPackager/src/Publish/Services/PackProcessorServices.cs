/*
 * Holds the four services shared by all pack processors: the project packager, a performance log,
 * the workflow project repository and a file system abstraction. It is the root of the bundle
 * chain; ProjectPackProcessorServices carries it as BaseServices, and the process, library,
 * template and test bundles reach it through that.
 */
using System.IO.Abstractions;
using UiPath.Project;
using UiPath.Studio.ProjectPackager.Packager.Services;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    public class PackProcessorServices
    {
        public PackProcessorServices(
            IStudioProjectPackagerService projectPackagerService,
            IPerformanceLog performanceLog,
            IWorkflowProjectRepository workflowProjectRepository,
            IFileSystem fileSystem)
        {
            ProjectPackagerService = projectPackagerService;
            PerformanceLog = performanceLog;
            WorkflowProjectRepository = workflowProjectRepository;
            FileSystem = fileSystem;
        }

        public IStudioProjectPackagerService ProjectPackagerService { get; }

        public IWorkflowProjectRepository WorkflowProjectRepository { get; }

        /// <summary>
        /// Typed as the System.IO.Abstractions IFileSystem rather than static file calls, so an
        /// in-memory file system can be supplied.
        /// </summary>
        public IFileSystem FileSystem { get; }

        public IPerformanceLog PerformanceLog { get; }
    }
}
