/*
 * Groups the dependencies a library pack processor uses into one object built by a single
 * constructor call: web service file handling, excluded-file filtering, runtime dependency lookup
 * and output logging, plus the project-level bundle. Every property is get-only and set once in
 * the constructor, so a processor sees the same references for the object's whole lifetime.
 */
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.ActivitiesGenerator;
using UiPath.Studio.ProjectPackager.Publish.Services.Interfaces.Filters;
using UiPath.WorkflowCompiler.Core.Services;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    public class LibraryPackProcessorServices
    {
        public LibraryPackProcessorServices(
            IWebServiceFileManager webServiceFileManager,
            IExcludedFilesFilterService excludedFilesFilterService,
            IRuntimeDependencyService runtimeDependencyService,
            IOutputLoggerService outputLoggerService,
            ProjectPackProcessorServices baseServices)
        {
            WebServiceFileManager = webServiceFileManager;
            ExcludedFilesFilterService = excludedFilesFilterService;
            RuntimeDependencyService = runtimeDependencyService;
            OutputLoggerService = outputLoggerService;
            BaseServices = baseServices;
        }

        public IWebServiceFileManager WebServiceFileManager { get; }

        public IExcludedFilesFilterService ExcludedFilesFilterService { get; }

        public IRuntimeDependencyService RuntimeDependencyService { get; }
        
        public IOutputLoggerService OutputLoggerService { get; }
        
        /// <summary>
        /// Project-level bundle, whose own BaseServices reaches the root, so library code gets the
        /// file system as BaseServices.BaseServices.FileSystem.
        /// </summary>
        public ProjectPackProcessorServices BaseServices { get; }
    }
}
