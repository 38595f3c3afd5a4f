/*
 * Holds the services shared by the library, process and template wrappers: repository, generated
 * assemblies repair, loading form, analyzer results packer, forms processor, package manager and
 * compilation workflow provider. Each of those three wrappers takes this class as its
 * BaseServices, so it sits in the middle of the chain that ends at PublishProcessorServices.
 */
using UiPath.Project;
using UiPath.Studio.ProjectPackager.Publish.Services.Interfaces;
using UiPath.Studio.Contracts;
using UiPath.Studio.Plugin.Workflow.Contracts.AssemblyGenerator;
using UiPath.Studio.Plugin.Workflow.Contracts.WorkflowAnalyzer;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    public class ProjectPublishProcessorServices
    {
        public ProjectPublishProcessorServices(
            IWorkflowProjectRepository projectRepository,
            IGeneratedAssembliesRepairService generatedAssembliesRepairService,
            ILoadingFormService loadingFormService,
            IAnalyzerResultsPackerOperations analyzerResultsPacker,
            IFormsPublishProcessor formsProcessor,
            IProjectPackageManager projectPackageManager,
            IPublishCompilationWorkflowProvider publishCompilationWorkflowProvider,
            PublishProcessorServices baseServices)
        {
            ProjectRepository = projectRepository;
            GeneratedAssembliesRepairService = generatedAssembliesRepairService;
            LoadingFormService = loadingFormService;
            AnalyzerResultsPacker = analyzerResultsPacker;
            FormsProcessor = formsProcessor;
            ProjectPackageManager = projectPackageManager;
            PublishCompilationWorkflowProvider = publishCompilationWorkflowProvider;
            
            BaseServices = baseServices;
        }

        /// <summary>
        /// This repository and BaseServices.WorkflowProjectRepository arrive as separate
        /// constructor arguments of the same type; whether they are one object depends on whoever
        /// builds this class.
        /// </summary>
        public IWorkflowProjectRepository ProjectRepository { get; }

        public IGeneratedAssembliesRepairService GeneratedAssembliesRepairService { get; }

        public ILoadingFormService LoadingFormService { get; }

        public IAnalyzerResultsPackerOperations AnalyzerResultsPacker { get; }

        public IFormsPublishProcessor FormsProcessor { get; }

        public IProjectPackageManager ProjectPackageManager { get; }
        
        public IPublishCompilationWorkflowProvider PublishCompilationWorkflowProvider { get; }

        /// <summary>
        /// Root of the chain, reached as BaseServices.BaseServices from the library, process and
        /// template wrappers.
        /// </summary>
        public PublishProcessorServices BaseServices { get; }
    }
}
