/*
 * Bundles what a process pack processor needs beyond the project-level services: an arguments
 * updater applied on pack, excluded-file filtering, runtime dependency lookup and local trigger
 * configuration for publish. Each reference is fixed at construction. TestPackProcessorServices
 * takes this bundle as its own BaseServices, so test packing can use everything here as well.
 */
using UiPath.Studio.ProjectPackager.Packager.Services;
using UiPath.Studio.ProjectPackager.Publish.Services.Interfaces.Filters;
using UiPath.WorkflowCompiler.Core.Services;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    public class ProcessPackProcessorServices
    {
        public ProcessPackProcessorServices(
            UpdateArgumentsOnPackBehavior argumentsUpdater,
            IExcludedFilesFilterService excludedFilesFilterService,
            IRuntimeDependencyService runtimeDependencyService,
            ILocalTriggersPublishConfigurator localTriggersPublishConfigurator,
            ProjectPackProcessorServices baseServices)
        {
            ArgumentsUpdater = argumentsUpdater;
            ExcludedFilesFilterService = excludedFilesFilterService;
            RuntimeDependencyService = runtimeDependencyService;
            LocalTriggersPublishConfigurator = localTriggersPublishConfigurator;
            BaseServices = baseServices;
        }

        /// <summary>
        /// A concrete UpdateArgumentsOnPackBehavior rather than an interface, so any replacement
        /// must be that exact type or a subclass of it.
        /// </summary>
        public UpdateArgumentsOnPackBehavior ArgumentsUpdater { get; }

        public IExcludedFilesFilterService ExcludedFilesFilterService { get; }

        public IRuntimeDependencyService RuntimeDependencyService { get; }

        public ILocalTriggersPublishConfigurator LocalTriggersPublishConfigurator { get; }

        public ProjectPackProcessorServices BaseServices { get; }
    }
}
