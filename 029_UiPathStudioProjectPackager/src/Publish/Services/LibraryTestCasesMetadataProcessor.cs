/*
 * Builds the test-case metadata for a library's tests package. Each publishable test case gets an
 * entry that lists the library workflows it invokes, split into private workflows and public
 * activities, and each invoked workflow is recorded on the shared model with its arguments.
 * GetProcessedDataAsync drives the inherited helpers in order: create the model, load the map from
 * test case to invoked workflows, walk the test cases, and finally make the invoked workflows
 * distinct.
 */
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Project.ProjectData.Metadata;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.ProjectPackager.Publish.Models.TestCasesMetadata;
using UiPath.Studio.ProjectPackager.Publish.Services.Interfaces;
using UiPath.Studio.Workflow.Shared.Contracts;
using UiPath.Studio.Workflow.Shared.Mocks.Interfaces;
using IWorkflowProject = UiPath.Project.IWorkflowProject;

namespace UiPath.Studio.ProjectPackager.Publish.Services;

internal class LibraryTestCasesMetadataProcessor : TestCasesMetadataProcessorBase, ITestCasesMetadataProcessor
{
    private readonly IFileSystem _fileSystem;
    /// <summary>
    /// Together with _testsProject, supplies the package names and versions in
    /// InitializeTestCasesModel.
    /// </summary>
    private readonly IWorkflowProjectModel _libraryProjectModel;
    private readonly IWorkflowProject _testsProject;

    public LibraryTestCasesMetadataProcessor(
        IPackagerDatabaseSessionFactory dataBaseQueryServiceFactory,
        ICodedWorkflowDiscoveryService codedWorkflowDiscoveryService,
        IMockingSettingsReader mockingSettingsReader,
        IWorkflowArgumentsExtractor utilitiesInProjectProcess,
        IFileSystem fileSystem,
        IWorkflowProjectModel libraryProjectModel,
        IWorkflowProject testsProject) : base(
        dataBaseQueryServiceFactory,
        codedWorkflowDiscoveryService,
        mockingSettingsReader,
        utilitiesInProjectProcess,
        fileSystem,
        libraryProjectModel,
        testsProject)
    {
        _fileSystem = fileSystem;
        _libraryProjectModel = libraryProjectModel;
        _testsProject = testsProject;
    }

    public async Task<TestCasesModelBase> GetProcessedDataAsync(CancellationToken token = default)
    {
        var testCasesModel = InitializeTestCasesModel();
        // Keyed by test case file name; each value is the set of workflow names that test case
        // invokes.
        var unifiedTestCases = await GetUnifiedTestCasesWithWorkflowsAsync(token);

        foreach (var testCase in GetPublishableTestCaseFileInfos())
        {
            var testCaseMetadata = new LibraryTestCaseMetadata(testCase);

            // Fills the metadata lists before the metadata is added, so a test case without a map
            // entry is still added, with empty lists.
            await ProcessTestCasesAndWorkflowsAsync(unifiedTestCases, testCasesModel, testCaseMetadata, testCase);

            testCasesModel.TestCasesMetadata.Add(testCaseMetadata);
        }

        // AddInvokedWorkflow runs once per test case that invokes a workflow, so one workflow can
        // be passed several times; this step runs last, after every test case is processed.
        MakeInvokedWorkflowsDistinct(testCasesModel);
        return testCasesModel;
    }

    private async Task ProcessTestCasesAndWorkflowsAsync(
        Dictionary<string, HashSet<string>> unifiedTestCases,
        LibraryTestCasesModel testCasesModel,
        LibraryTestCaseMetadata metadata,
        TestCaseFileInfo testCase)
    {
        // A test case missing from the map keeps empty LibraryWorkflows and LibraryActivities
        // lists.
        if (!unifiedTestCases.TryGetValue(testCase.FileName, out var invokedWorkflows))
        {
            return;
        }

        foreach (var invokedWorkflow in invokedWorkflows)
        {
            // Arguments are read for every invoked workflow, private or public, before it is
            // classified.
            var args = await GetWorkflowArgumentsAsync(invokedWorkflow, true);
            // Workflows in the ignored-files list go to LibraryWorkflows with
            // WorkflowType.Private; all others go to LibraryActivities with WorkflowType.Public.
            if (IsPrivateWorkflow(invokedWorkflow))
            {
                metadata.LibraryWorkflows.Add(new()
                {
                    WorkflowName = invokedWorkflow
                });

                AddInvokedWorkflow(testCasesModel, WorkflowType.Private, args, invokedWorkflow);
            }
            else
            {
                metadata.LibraryActivities.Add(new()
                {
                    WorkflowName = invokedWorkflow
                });

                AddInvokedWorkflow(testCasesModel, WorkflowType.Public, args, invokedWorkflow);
            }
        }
    }

    /// <summary>
    /// GetIgnoredFiles is called again on each check, once per invoked workflow.
    /// </summary>
    private bool IsPrivateWorkflow(string invokedWorkflow) => GetIgnoredFiles().Contains(invokedWorkflow);

    private LibraryTestCasesModel InitializeTestCasesModel()
    {
        // The test package identity comes from the tests project and the library identity from the
        // library model; ProjectId stays null when the library has none.
        return new LibraryTestCasesModel
        {
            PackageName = _testsProject.Name,
            PackageVersion = _testsProject.ProjectVersion.ToString(),
            LibraryPackageName = _libraryProjectModel.DisplayName,
            LibraryPackageVersion = _libraryProjectModel.ProjectVersion.ToString(),

            ProjectId = _libraryProjectModel.ProjectId?.ToString(),
        };
    }
}
