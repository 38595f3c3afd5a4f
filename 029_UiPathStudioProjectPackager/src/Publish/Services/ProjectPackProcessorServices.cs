/*
 * Gathers the project-level services used across pack processors: project repository, generated
 * assembly repair, loading form, analyzer results packing, forms processing, package management,
 * the files provider for publish compilation and robot runtime access, plus the root
 * PackProcessorServices. The process, library and template bundles each hold one of these as
 * BaseServices, which makes it the middle link between the root bundle and the kind-specific
 * bundles.
 */
using UiPath.Project;
using UiPath.Studio.Contracts;
using UiPath.Studio.JitAssemblyCompiler.AssemblyGeneration.Interfaces;
using UiPath.Studio.Workflow.Shared.WorkflowAnalyzer;
using UiPath.WorkflowCompiler.Bindings.Common;
using UiPath.WorkflowCompiler.Core.Services;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    public class ProjectPackProcessorServices
    {
        public ProjectPackProcessorServices(
            IWorkflowProjectRepository projectRepository,
            IGeneratedAssembliesRepairService generatedAssembliesRepairService,
            ILoadingFormService loadingFormService,
            IAnalyzerResultsPackerOperations analyzerResultsPacker,
            IFormsPackProcessor formsProcessor,
            IProjectPackageManager projectPackageManager,
            IProjectFilesProvider publishCompilationWorkflowProvider,
            IRobotRuntimeService robotRuntimeService,
            PackProcessorServices baseServices)
        {
            ProjectRepository = projectRepository;
            GeneratedAssembliesRepairService = generatedAssembliesRepairService;
            LoadingFormService = loadingFormService;
            AnalyzerResultsPacker = analyzerResultsPacker;
            FormsProcessor = formsProcessor;
            ProjectPackageManager = projectPackageManager;
            PublishCompilationWorkflowProvider = publishCompilationWorkflowProvider;
            RobotRuntimeService = robotRuntimeService;
            BaseServices = baseServices;
        }

        /// <summary>
        /// Another IWorkflowProjectRepository is reachable as
        /// BaseServices.WorkflowProjectRepository, and nothing here ties the two references to one
        /// instance.
        /// </summary>
        public IWorkflowProjectRepository ProjectRepository { get; }

        public IGeneratedAssembliesRepairService GeneratedAssembliesRepairService { get; }
        
        public ILoadingFormService LoadingFormService { get; }
        
        public IAnalyzerResultsPackerOperations AnalyzerResultsPacker { get; }
        
        public IFormsPackProcessor FormsProcessor { get; }
        
        public IProjectPackageManager ProjectPackageManager { get; }
        
        /// <summary>
        /// The property takes its name from the constructor parameter
        /// publishCompilationWorkflowProvider, not from its IProjectFilesProvider type.
        /// </summary>
        public IProjectFilesProvider PublishCompilationWorkflowProvider { get; }
        
        public IRobotRuntimeService RobotRuntimeService { get; }

        public PackProcessorServices BaseServices { get; }
    }
}
