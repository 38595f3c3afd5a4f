/*
 * Bundles what a process publish needs: an arguments updater, an excluded files filter, a runtime
 * dependency service and a local triggers configurator, linked to the shared project-level
 * wrapper. The constructor stores each argument without checking it, so a null shows up only when
 * the matching property is read.
 */
using UiPath.Studio.ProjectPackager.Publish.Services.Interfaces;
using UiPath.Studio.ProjectPackager.Publish.Services.Interfaces.Filters;
using UiPath.Studio.ProjectPackager.Publish.Services.Processors;
using UiPath.Studio.ProjectPackager.Packager.Services;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    public class ProcessPublishProcessorServices
    {
        public ProcessPublishProcessorServices(
            UpdateArgumentsOnPublishBehavior argumentsUpdater,
            IExcludedFilesFilterService excludedFilesFilterService,
            IRuntimeDependencyService runtimeDependencyService,
            ILocalTriggersPublishConfigurator localTriggersPublishConfigurator,
            ProjectPublishProcessorServices baseServices)
        {
            ArgumentsUpdater = argumentsUpdater;
            ExcludedFilesFilterService = excludedFilesFilterService;
            RuntimeDependencyService = runtimeDependencyService;
            LocalTriggersPublishConfigurator = localTriggersPublishConfigurator;
            
            BaseServices = baseServices;
        }

        public UpdateArgumentsOnPublishBehavior ArgumentsUpdater { get; }

        public IExcludedFilesFilterService ExcludedFilesFilterService { get; }

        public IRuntimeDependencyService RuntimeDependencyService { get; }
        
        public ILocalTriggersPublishConfigurator LocalTriggersPublishConfigurator { get; }

        /// <summary>
        /// Test publishing builds on this wrapper through its own BaseServices, so anything added
        /// here also becomes reachable from test publishing.
        /// </summary>
        public ProjectPublishProcessorServices BaseServices { get; }
    }
}
