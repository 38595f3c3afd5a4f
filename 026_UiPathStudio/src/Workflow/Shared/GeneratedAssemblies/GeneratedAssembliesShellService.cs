/*
 * Gathers file paths of generated assemblies for a project from several producers: JIT-compiled
 * coded workflows, global variables, design-time builds, local entities, web apps and web
 * services. Fixed assemblies (entities, web apps, web service proxies) are kept apart from
 * collectible ones (global variables, JIT output). Every method only concatenates the producers'
 * lists and builds nothing itself. The single-assembly getters return the first path reported, or
 * null when there is none.
 */
using UiPath.Project;
using UiPath.Project.Interfaces;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Entities;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.JitAssemblyCompiler.AssemblyManagement.Services;
using UiPath.Studio.JitAssemblyCompiler.CodedWorkflow;
using UiPath.Studio.JitAssemblyCompiler.GlobalVariables;
using UiPath.Studio.JitAssemblyCompiler.Interfaces;

namespace UiPath.Studio.Workflow.Shared.GeneratedAssemblies
{
    public sealed class GeneratedAssembliesShellService : IGeneratedAssembliesShellService, ILocalAssembliesReader
    {
        private readonly ILocalEntitiesService _localEntitiesService;
        private readonly IWebAppAssembliesResolver _webAppAssembliesResolver;

        private readonly IJitAssemblyShellService _jitAssemblyShellService;
        private readonly IGlobalVariablesShellService _globalVariablesShellService;
        private readonly IDesignTimeBuildShellService _designTimeBuildShellService;

        public GeneratedAssembliesShellService(ILocalEntitiesService localEntitiesService, IWebAppAssembliesResolver webAppAssembliesResolver, 
            IJitAssemblyShellService jitAssemblyShellService, IGlobalVariablesShellService globalVariablesShellService, Func<IDesignTimeBuildShellService> designTimeBuildShellService)
        {
            _localEntitiesService = localEntitiesService;
            _webAppAssembliesResolver = webAppAssembliesResolver;
            _jitAssemblyShellService = jitAssemblyShellService;
            _globalVariablesShellService = globalVariablesShellService;
            // The factory is invoked at construction, so the design-time build service is resolved
            // once and shared by all later calls.
            _designTimeBuildShellService = designTimeBuildShellService();
        }

        public string GetGlobalVariablesAssembly(IProject workflowProjectModel)
            => _globalVariablesShellService.GetAssemblies(workflowProjectModel).FirstOrDefault();

        public string GetDesignTimeBuildAssembly(IProject workflowProjectModel)
            => _designTimeBuildShellService.GetAssemblies(workflowProjectModel).FirstOrDefault();

        public string GetDesignTimeBuildAssembly(IWorkflowProjectModel workflowProjectModel)
            => _designTimeBuildShellService.GetAssemblies(workflowProjectModel.InternalProject).FirstOrDefault();

        /// <summary>
        /// Unlike the two local-assembly methods below, this one has no null fallbacks: it relies
        /// on both services returning a sequence.
        /// </summary>
        public IEnumerable<string> GetAssemblies(IProject project) 
            => _jitAssemblyShellService.GetAssemblies(project.Directory)
                .Concat(_globalVariablesShellService.GetAssemblies(project));

        /// <summary>
        /// A null entity list or a missing `WebServices` collection contributes nothing, and
        /// duplicate web service paths are collapsed. The web app resolver's result is used as is.
        /// </summary>
        public IEnumerable<string> GetLocalFixedAssemblies(IWorkflowProject project)
            => (_localEntitiesService.GetAssemblies(project) ?? Array.Empty<string>())
                .Concat(_webAppAssembliesResolver.GetAssembliesPaths(project))
                .Concat(project.WebServices?.Select(s => ProjectWebServicesExtensions.GetWebAssemblyPath(project.LocalDataDirectory, s.UniqueReference, s.Namespace))?.Distinct() ?? Array.Empty<string>());

        /// <summary>
        /// Either service may return null without breaking the concatenation.
        /// </summary>
        public IEnumerable<string> GetLocalCollectibleAssemblies(IWorkflowProject project)
            => (_globalVariablesShellService.GetAssemblies(project) ?? Array.Empty<string>())
                .Concat(_jitAssemblyShellService.GetAssemblies(project.ProjectDirectory) ?? Array.Empty<string>());
    }
}
