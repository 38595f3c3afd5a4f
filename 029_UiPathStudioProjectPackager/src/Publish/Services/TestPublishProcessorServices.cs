/*
 * Gathers what test publishing needs on top of process publishing: web service files, user
 * messages, project preprocessing, coverage merge workflows, data variation metadata, workflow
 * generator repository, profile, coded workflow directory provider and test case metadata. Its
 * BaseServices is the process wrapper. Test publishing therefore reaches the process, project and
 * root services through one, two and three BaseServices steps.
 */
using UiPath.Studio.Contracts.ActivitiesGenerator;
using UiPath.Studio.Contracts.Interfaces;
using UiPath.Studio.ProjectPreprocessor;
using UiPath.Studio.ProjectPackager.Coverage;
using UiPath.Studio.Plugin.Workflow.Contracts.Testing.DataVariation.Interfaces;
using UiPath.Studio.Plugin.Workflow.Contracts.Testing.DataVariation;
using UiPath.Studio.Contracts.Profile;
using UiPath.Studio.ProjectPackager.Publish.Services.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    public class TestPublishProcessorServices
    {
        public TestPublishProcessorServices(
            IWebServiceFileManager webServiceFileManager,
            IUserMessageService messageBoxService,
            IProjectPreprocessorService projectPreprocessorService,
            ICoverageMergeWorkflowFactory coverageMergeWorkflowFactory,
            IDataVariationMetadataReader dataVariationMetadataReader,
            IWorkflowGeneratorRepositoryService workflowGeneratorRepositoryService,
            IProfile profile,
            ICodedWorkflowDirectoryProviderService codedWorkflowDirectoryProviderService,
            ITestCasesMetadataBuilder testCasesMetadataBuilder,
            ProcessPublishProcessorServices baseServices)
        {
            WebServiceFileManager = webServiceFileManager;
            MessageBoxService = messageBoxService;
            ProjectPreprocessorService = projectPreprocessorService;
            CoverageMergeWorkflowFactory = coverageMergeWorkflowFactory;
            DataVariationMetadataReader = dataVariationMetadataReader;
            WorkflowGeneratorRepositoryService = workflowGeneratorRepositoryService;
            Profile = profile;
            CodedWorkflowDirectoryProviderService = codedWorkflowDirectoryProviderService;
            TestCasesMetadataBuilder = testCasesMetadataBuilder;

            BaseServices = baseServices;
        }

        /// <summary>
        /// Held here directly because the process wrapper this class builds on has no web service
        /// file manager; the library wrapper is the only other wrapper that holds one.
        /// </summary>
        public IWebServiceFileManager WebServiceFileManager { get; }
        
        /// <summary>
        /// Holds the messageBoxService constructor argument, typed as IUserMessageService.
        /// </summary>
        public IUserMessageService MessageBoxService { get; }

        public IProjectPreprocessorService ProjectPreprocessorService { get; }
        
        public ICoverageMergeWorkflowFactory CoverageMergeWorkflowFactory { get; }
        
        public IDataVariationMetadataReader DataVariationMetadataReader { get; }
        
        public IWorkflowGeneratorRepositoryService WorkflowGeneratorRepositoryService { get; }
        
        public IProfile Profile { get; }
        
        public ICodedWorkflowDirectoryProviderService CodedWorkflowDirectoryProviderService { get; }
        
        public ITestCasesMetadataBuilder TestCasesMetadataBuilder { get; }

        /// <summary>
        /// The excluded files filter and the runtime dependency service are not repeated here; they
        /// come from BaseServices, which is the process wrapper.
        /// </summary>
        public ProcessPublishProcessorServices BaseServices { get; }
    }
}
