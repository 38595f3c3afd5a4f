/*
 * Bundles the services a library publish needs into one constructor argument: a web service file
 * manager, an excluded files filter, a runtime dependency service and an output logger, plus the
 * shared project-level wrapper. The constructor stores each argument once, and each get-only
 * property exposes it, so the set cannot change after construction.
 */
using UiPath.Studio.ProjectPackager.Publish.Services.Interfaces;
using UiPath.Studio.ProjectPackager.Publish.Services.Interfaces.Filters;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.ActivitiesGenerator;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    public class LibraryPublishProcessorServices
    {
        public LibraryPublishProcessorServices(
            IWebServiceFileManager webServiceFileManager,
            IExcludedFilesFilterService excludedFilesFilterService,
            IRuntimeDependencyService runtimeDependencyService,
            IOutputLoggerService outputLoggerService,
            ProjectPublishProcessorServices baseServices)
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
        /// Gives access to project-wide services; its own BaseServices leads one step further, to
        /// the root publish services.
        /// </summary>
        public ProjectPublishProcessorServices BaseServices { get; }
    }
}
