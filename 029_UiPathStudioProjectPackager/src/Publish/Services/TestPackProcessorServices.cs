/*
 * Bundles the services used in test packing: web service file handling, user messages, project
 * preprocessing, coverage merge and performance testing workflow factories, data variation
 * metadata reading, workflow generator repository access, the user profile, coded workflow
 * directory lookup, test case metadata building and output logging. It builds on
 * ProcessPackProcessorServices instead of the project-level bundle, so test packing also has the
 * arguments updater, excluded-file filter, runtime dependency and local trigger services. The
 * chain runs three levels deep, and the file system is reached as
 * BaseServices.BaseServices.BaseServices.FileSystem.
 */
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.ActivitiesGenerator;
using UiPath.Studio.Contracts.Interfaces;
using UiPath.Studio.Contracts.Profile;
using UiPath.Studio.ProjectPackager.Coverage;
using UiPath.Studio.ProjectPackager.Performance;
using UiPath.Studio.ProjectPackager.Publish.Services.Interfaces;
using UiPath.Studio.ProjectPreprocessor;
using UiPath.Studio.Workflow.Shared.DataVariation.Interfaces;
using UiPath.Studio.Workflow.Shared.DataVariation.Workflow;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    public class TestPackProcessorServices
    {
        /// <summary>
        /// Takes eleven services plus the process bundle and stores each without checks, so a null
        /// argument only shows up when a processor reads that property.
        /// </summary>
        public TestPackProcessorServices(IWebServiceFileManager webServiceFileManager,
            IUserMessageService messageBoxService,
            IProjectPreprocessorService projectPreprocessorService,
            ICoverageMergeWorkflowFactory coverageMergeWorkflowFactory,
            IPerformanceTestingWorkflowFactory performanceTestingWorkflowFactory,
            IDataVariationMetadataReader dataVariationMetadataReader,
            IWorkflowGeneratorRepositoryService workflowGeneratorRepositoryService,
            IProfile profile,
            ICodedWorkflowDirectoryProviderService codedWorkflowDirectoryProviderService,
            ITestCasesMetadataBuilder testCasesMetadataBuilder,
            IOutputLoggerService outputLoggerService,
            ProcessPackProcessorServices baseServices)
        {
            WebServiceFileManager = webServiceFileManager;
            MessageBoxService = messageBoxService;
            ProjectPreprocessorService = projectPreprocessorService;
            CoverageMergeWorkflowFactory = coverageMergeWorkflowFactory;
            PerformanceTestingWorkflowFactory = performanceTestingWorkflowFactory;
            DataVariationMetadataReader = dataVariationMetadataReader;
            WorkflowGeneratorRepositoryService = workflowGeneratorRepositoryService;
            Profile = profile;
            CodedWorkflowDirectoryProviderService = codedWorkflowDirectoryProviderService;
            TestCasesMetadataBuilder = testCasesMetadataBuilder;
            OutputLoggerService = outputLoggerService;
            BaseServices = baseServices;
        }

        public IWebServiceFileManager WebServiceFileManager { get; }

        /// <summary>
        /// Typed as IUserMessageService but named MessageBoxService, after the constructor
        /// parameter rather than the interface.
        /// </summary>
        public IUserMessageService MessageBoxService { get; }

        public IProjectPreprocessorService ProjectPreprocessorService { get; }

        public ICoverageMergeWorkflowFactory CoverageMergeWorkflowFactory { get; }

        public IPerformanceTestingWorkflowFactory PerformanceTestingWorkflowFactory { get; }

        public IDataVariationMetadataReader DataVariationMetadataReader { get; }

        public IWorkflowGeneratorRepositoryService WorkflowGeneratorRepositoryService { get; }

        public IProfile Profile { get; }

        public ICodedWorkflowDirectoryProviderService CodedWorkflowDirectoryProviderService { get; }
        
        public ITestCasesMetadataBuilder TestCasesMetadataBuilder { get; }
        
        /// <summary>
        /// LibraryPackProcessorServices holds its own IWebServiceFileManager and
        /// IOutputLoggerService, so these two bundles get those services separately, not through a
        /// common base.
        /// </summary>
        public IOutputLoggerService OutputLoggerService { get; }

        public ProcessPackProcessorServices BaseServices { get; }
    }
}
