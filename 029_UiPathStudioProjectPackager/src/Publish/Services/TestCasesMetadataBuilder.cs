using System;
using UiPath.Studio.ProjectPackager.Publish.Services.Interfaces;
using UiPath.Studio.Workflow.Shared.Contracts;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.Workflow.Shared.Mocks.Interfaces;
using UiPath.Project;
using UiPath.Project.ProjectData;
using UiPath.Shared;
using System.IO.Abstractions;
using Newtonsoft.Json;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Studio.ProjectPackager.Publish.Models.TestCasesMetadata;
using static UiPath.Studio.ProjectPackager.Publish.Services.TestCasesMetadataProcessorBase;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    internal class TestCasesMetadataBuilder : ITestCasesMetadataBuilder
    {
        private readonly IPackagerDatabaseSessionFactory _dataBaseQueryServiceFactory;
        private readonly ICodedWorkflowDiscoveryService _codedWorkflowDiscoveryService;
        private readonly IMockingSettingsReader _mockingSettingsReader;
        private readonly IWorkflowArgumentsExtractor _utilitiesInProjectProcess;
        private readonly IFileSystem _fileSystem;

        private IWorkflowProjectModel _rpaProjectModel;
        private IWorkflowProject _testsProject;

        private ITestCasesMetadataProcessor _processor;

        public TestCasesMetadataBuilder(IPackagerDatabaseSessionFactory dataBaseQueryServiceFactory, ICodedWorkflowDiscoveryService codedWorkflowDiscoveryService, IMockingSettingsReader mockingSettingsReader, IWorkflowArgumentsExtractor utilitiesInProjectProcess, IFileSystem fileSystem)
        {
            _dataBaseQueryServiceFactory = dataBaseQueryServiceFactory;
            _codedWorkflowDiscoveryService = codedWorkflowDiscoveryService;
            _mockingSettingsReader = mockingSettingsReader;
            _utilitiesInProjectProcess = utilitiesInProjectProcess;
            _fileSystem = fileSystem;
        }

        /// <summary>
        /// Initialize services and then build the project json metadata.
        /// </summary>
        /// <param name="rpaProjectModel">The project model of the RPA project to which the tests belong.</param>
        /// <param name="testsProject">The project of the tests project from which we extract uipath files and implicit mocks.</param>
        /// <param name="token">A cancellation token.</param>
        /// <returns>Task for async safety.</returns>
        public async Task GenerateProjectTestCaseMetadataAsync(IWorkflowProjectModel rpaProjectModel, IWorkflowProject testsProject, CancellationToken token = default)
        {
            try
            {
                InitializeService(rpaProjectModel, testsProject);
                var model = await _processor.GetProcessedDataAsync(token);
                GenerateJSON(model);
            }
            catch (Exception e)
            {
                e.Trace();
            }
        }

        private void InitializeService(IWorkflowProjectModel rpaProjectModel, IWorkflowProject testsProject)
        {
            _rpaProjectModel = rpaProjectModel;
            _testsProject = testsProject;
            InitializeProcessor();
            InitializeMockSettings();
        }

        /// <summary>
        /// Initialize the processor service. Creates the proper handler object for each project type.
        /// Throws an exception if the project type is not supported.
        /// </summary>
        private void InitializeProcessor()
        {
            switch (_rpaProjectModel.OutputType)
            {
                case OutputType.Process:
                    _processor = new ProcessTestCasesMetadataProcessor(_dataBaseQueryServiceFactory, _codedWorkflowDiscoveryService, _mockingSettingsReader, _utilitiesInProjectProcess, _fileSystem, _rpaProjectModel, _testsProject);
                    break;
                case OutputType.Library:
                    _processor = new LibraryTestCasesMetadataProcessor(_dataBaseQueryServiceFactory, _codedWorkflowDiscoveryService, _mockingSettingsReader, _utilitiesInProjectProcess, _fileSystem, _rpaProjectModel, _testsProject);
                    break;
                default:
                    throw new NotSupportedException($"The project type <{_rpaProjectModel.OutputType}> is not supported.");
            }

        }

        /// <summary>
        /// Initializes implicit mocks of the test case project.
        /// </summary>
        private void InitializeMockSettings()
        {
            _mockingSettingsReader.InitializeProject(_testsProject.ProjectDirectory);
        }

        /// <summary>
        /// Write the project json metadata into a json file.
        /// </summary>
        /// <param name="model">In-memory model of the project's metadata.</param>
        private void GenerateJSON(TestCasesModelBase model)
        {
            _fileSystem.Directory.CreateDirectory(GetPathForTestManagerDataDirectory());
            string json = JsonConvert.SerializeObject(model);
            _fileSystem.File.WriteAllText(GetPathForJson(), json);
        }

        private string GetPathForJson() => _fileSystem.Path.Combine(GetPathForTestManagerDataDirectory(), "testCases.json");
        private string GetPathForTestManagerDataDirectory() => _fileSystem.Path.Combine(_testsProject.ProjectDirectory, ".tmh");
    }

}
