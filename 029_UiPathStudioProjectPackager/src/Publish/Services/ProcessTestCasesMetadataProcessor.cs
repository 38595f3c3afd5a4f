/*
 * Builds the test-case metadata model for a tests project that is published against a process
 * package. GetProcessedDataAsync first fills in package names and versions from the two injected
 * projects. It then gets from the base class a map from each test case file name to the workflow
 * paths that test case reaches. For each publishable test case, it sorts those workflows into
 * entry points and other workflows on that test case's own metadata, and also records each one on
 * the shared model's invoked workflows. A final pass over the invoked workflows runs only after
 * every test case has been processed.
 */
using System.IO.Abstractions;
using UiPath.Project;
using UiPath.Project.ProjectData.Metadata;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.ProjectPackager.Publish.Models.TestCasesMetadata;
using UiPath.Studio.ProjectPackager.Publish.Services.Interfaces;
using UiPath.Studio.Workflow.Shared.Contracts;
using UiPath.Studio.Workflow.Shared.Mocks.Interfaces;

namespace UiPath.Studio.ProjectPackager.Publish.Services;

internal class ProcessTestCasesMetadataProcessor : TestCasesMetadataProcessorBase, ITestCasesMetadataProcessor
{
    private readonly IFileSystem _fileSystem;
    private readonly IWorkflowProjectModel _rpaProjectModel;
    private readonly IWorkflowProject _testsProject;

    public ProcessTestCasesMetadataProcessor(
        IPackagerDatabaseSessionFactory dataBaseQueryServiceFactory,
        ICodedWorkflowDiscoveryService codedWorkflowDiscoveryService,
        IMockingSettingsReader mockingSettingsReader,
        IWorkflowArgumentsExtractor utilitiesInProjectProcess,
        IFileSystem fileSystem,
        IWorkflowProjectModel rpaProjectModel,
        IWorkflowProject testsProject)
        : base(
            dataBaseQueryServiceFactory,
            codedWorkflowDiscoveryService,
            mockingSettingsReader,
            utilitiesInProjectProcess,
            fileSystem,
            rpaProjectModel,
            testsProject)
    {
        _fileSystem = fileSystem;
        _rpaProjectModel = rpaProjectModel;
        _testsProject = testsProject;
    }

    public async Task<TestCasesModelBase> GetProcessedDataAsync(CancellationToken token = default)
    {
        var testCasesModel = InitializeTestCasesModel();

        var unifiedTestCases = await GetUnifiedTestCasesWithWorkflowsAsync(token);

        // A test case that is missing from the map still gets a metadata entry with empty workflow
        // lists, because the helper returns early but the Add below runs either way.
        foreach (var testCase in this.GetPublishableTestCaseFileInfos())
        {
            var metadata = new ProcessTestCaseMetadata(testCase);

            await ProcessTestCasesAndWorkflowsAsync(unifiedTestCases, testCasesModel, metadata, testCase);

            testCasesModel.TestCasesMetadata.Add(metadata);
        }

        // This runs after the loop because every test case that reaches a workflow adds another
        // invoked-workflow entry for it. Until this point, one workflow shared by several test
        // cases appears more than once.
        MakeInvokedWorkflowsDistinct(testCasesModel);

        return testCasesModel;
    }

    private async Task ProcessTestCasesAndWorkflowsAsync(
        Dictionary<string, HashSet<string>> unifiedTestCases,
        ProcessTestCasesModel testCasesModel,
        ProcessTestCaseMetadata metadata,
        TestCaseFileInfo testCase)
    {
        if (!unifiedTestCases.TryGetValue(testCase.FileName, out var testCaseWorkflows)) return;

        var fileteredTestCaseWorkFlow = FilterIgnoredWorkflows(testCaseWorkflows);

        foreach (var workflowRelativePath in fileteredTestCaseWorkFlow)
        {
            // Arguments are read for every workflow before the entry-point check, so both branches
            // record the same argument data.
            var workflowArguments = await GetWorkflowArgumentsAsync(workflowRelativePath, true);

            var entryPointWorkflowId = GetWorkflowIdIfEntryPoint(workflowRelativePath);

            // A null id means the path is not an entry point of the process project, so it is
            // recorded as a private invoked workflow with no id.
            if (entryPointWorkflowId is null)
            {
                AddNonEntryPointWorkflow(metadata, workflowRelativePath);
                this.AddInvokedWorkflow(testCasesModel, WorkflowType.Private, workflowArguments,
                    workflowRelativePath,
                    null);
                continue;
            }

            AddEntryPointWorkflow(metadata, entryPointWorkflowId.Value, workflowRelativePath);
            this.AddInvokedWorkflow(testCasesModel, WorkflowType.EntryPoint, workflowArguments, workflowRelativePath,
                entryPointWorkflowId);
        }
    }

    private void AddEntryPointWorkflow(ProcessTestCaseMetadata metadata, Guid workFlowId,
        string workflowRelativePath)
    {
        metadata.RpaPackageEntryPoints.Add(new RpaPackageEntryPoint { Id = workFlowId, WorkflowName = workflowRelativePath });
    }

    private void AddNonEntryPointWorkflow(ProcessTestCaseMetadata metadata, string workflowRelativePath)
    {
        metadata.NonEntryPointRpaWorkflows.Add(new WorkflowInfo { WorkflowName = workflowRelativePath });
    }

    private ProcessTestCasesModel InitializeTestCasesModel()
    {
        // ProjectId stays null when the process project has no id, because the conditional access
        // skips ToString.
        return new ProcessTestCasesModel
        {
            PackageName = _testsProject.Name,
            PackageVersion = _testsProject.ProjectVersion.ToString(),
            RpaPackageName = _rpaProjectModel.DisplayName,
            RpaPackageVersion = _rpaProjectModel.ProjectVersion.ToString(),
            ProjectId = _rpaProjectModel.ProjectId?.ToString(),
        };
    }
}
