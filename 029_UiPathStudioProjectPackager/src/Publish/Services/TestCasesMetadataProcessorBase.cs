using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Project;
using UiPath.Project.ProjectData;
using UiPath.Project.ProjectData.Metadata;
using UiPath.Shared;
using UiPath.Shared.Extensions;
using UiPath.Studio.ActivitiesInformation;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.Utils;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.DataBaseServer.Shared.Models.JobArgs;
using UiPath.Studio.DataBaseServer.Shared.Services;
using UiPath.Studio.ProjectPackager.Publish.Models.TestCasesMetadata;
using UiPath.Studio.ProjectPackager.Publish.Services.Interfaces;
using UiPath.Studio.Shared.Utilities;
using UiPath.Studio.Workflow.Shared.Contracts;
using UiPath.Studio.Workflow.Shared.Mocks.Interfaces;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    internal abstract class TestCasesMetadataProcessorBase
    {
        private readonly IPackagerDatabaseSessionFactory _dataBaseQueryServiceFactory;
        private readonly ICodedWorkflowDiscoveryService _codedWorkflowDiscoveryService;
        private readonly IMockingSettingsReader _mockingSettingsReader;
        private readonly IWorkflowArgumentsExtractor _utilitiesInProjectProcess;
        private readonly IFileSystem _fileSystem;
        private readonly IWorkflowProjectModel _rpaProjectModel;
        private readonly IWorkflowProject _testsProject;

        private IReadOnlyCollection<string> _publishableTestCases;
        private HashSet<string> _fileInfoCollectionSet;
        private HashSet<string> _ignoredFiles;
        private Dictionary<string, EntryPoint> _projectModelEntryPointsMap;

        public TestCasesMetadataProcessorBase(IPackagerDatabaseSessionFactory dataBaseQueryServiceFactory,
            ICodedWorkflowDiscoveryService codedWorkflowDiscoveryService,
            IMockingSettingsReader mockingSettingsReader,
            IWorkflowArgumentsExtractor utilitiesInProjectProcess,
            IFileSystem fileSystem,
            IWorkflowProjectModel rpaProjectModel,
            IWorkflowProject testsProject)
        {
            _dataBaseQueryServiceFactory = dataBaseQueryServiceFactory;
            _codedWorkflowDiscoveryService = codedWorkflowDiscoveryService;
            _mockingSettingsReader = mockingSettingsReader;
            _utilitiesInProjectProcess = utilitiesInProjectProcess;
            _fileSystem = fileSystem;
            _rpaProjectModel = rpaProjectModel;
            _testsProject = testsProject;
        }

        /// <summary>
        /// Parse all the test cases of a project and fetch their used workflows.
        /// </summary>
        /// <param name="token">Support cancellation for asynchronous operations.</param>
        /// <remarks>Invoked coded workflows are merged in.</remarks>
        /// <returns>A mapping where the keys are the test case names,
        /// and the values are the list of invoked workflows by the test cases.</returns>
        protected async Task<Dictionary<string, HashSet<string>>> GetUnifiedTestCasesWithWorkflowsAsync(CancellationToken token = default)
        {
            var workflowsByTestCase = await GetTestCasesWithInvokedWorkflowsAsync(token);
            var codedWorkflowsByTestCase = GetCodedTestCasesWithInvokedWorkflows();
            return workflowsByTestCase.MergeWith(codedWorkflowsByTestCase, true)
                .ToDictionary(x => x.Key, x => x.Value);
        }

        /// <summary>
        /// Parses all the C# Coded test cases of a project and fetches their used workflows.
        /// </summary>
        /// <returns>A mapping where the keys are the test case names,
        /// and the values are the list of invoked workflows by the test cases.</returns>
        protected Dictionary<string, HashSet<string>> GetCodedTestCasesWithInvokedWorkflows()
        {
            var testCases = GetPublishableTestCasesPaths();
            var result = _codedWorkflowDiscoveryService.GetInvokedCodedWorkflowsByTestCase(_testsProject.ProjectDirectory, testCases);
            return result.ToDictionary(
                kvp => kvp.Key.EnforceSinglePrimaryDirectorySeparator(),
                kvp => new HashSet<string>(kvp.Value.Select(p => p.EnforceSinglePrimaryDirectorySeparator())));
        }

        /// <summary>
        /// Gets the names of every test case that should be included on publish.
        /// </summary>
        private IReadOnlyCollection<string> GetPublishableTestCasesPaths()
        {
            if (_publishableTestCases == null)
            {
                _publishableTestCases = _rpaProjectModel.GetAllFileInfo<TestCaseFileInfo>()
                    .Where(t => t.EditingStatus == EditingStatus.PublishContent)
                    .Select(t => _fileSystem.Path.Combine(_testsProject.ProjectDirectory, t.FileName))
                    .ToList();
            }

            return _publishableTestCases;
        }

        /// <summary>
        /// Parse all the test cases of a project (including sub test cases) and fetch their used workflows.
        /// </summary>
        /// <remarks>
        /// Only invoked xaml workflows will be present in the result.
        /// </remarks>
        /// <param name="token">Support cancellation for asynchronous operations.</param>
        /// <returns>A mapping where the keys are the test case names,
        /// and the values are the list of invoked workflows by the test cases.</returns>
        /// <remarks><b>Note:</b>Calls a DB api.</remarks>
        protected async Task<ConcurrentDictionary<string, HashSet<string>>> GetTestCasesWithInvokedWorkflowsAsync(CancellationToken token = default)
        {
            var results = new ConcurrentDictionary<string, HashSet<string>>(PathComparer.OrdinalIgnoreCase);
            var workflows = GetPublishableTestCasesPaths();
            var dbQueryService = _dataBaseQueryServiceFactory.QueryService;

            await dbQueryService.Query(new QueryReferencedFilesArgs { Workflows = workflows }, new DataBaseServiceCallArgs<QueryReferencedFilesResult>
            {
                CancellationToken = token,
                OnResultChunkReceived = batch => batch.ForEach(r =>
                {
                    results[r.InvokerFileName.EnforceSinglePrimaryDirectorySeparator()] = ProcessQueryResult(r);
                })
            });

            return results;
        }

        private HashSet<string> ProcessQueryResult(QueryReferencedFilesResult result)
        {
            return result.References.Where(p => !IsTestCase(p.ReferencedFileName))
                .Select(fileRef => ReplaceMockWithSource(fileRef.ReferencedFileName.EnforceSinglePrimaryDirectorySeparator()))
                .ToHashSet(PathComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// We want the file in Library project output (and backend generally), referenced from the isolated test project, and NOT the related mock file
        /// This replaces the path of the mock file with the path of the file in the main project, if path is for a mock.
        /// If the path is not of a mock, it returns the path as is.
        /// </summary>
        private string ReplaceMockWithSource(string path)
        {
            return _mockingSettingsReader.IsMock(path) ? _mockingSettingsReader.GetMockInfoForMock(path).SourceWorkflowPath : path;
        }

        private bool IsTestCase(string relativePath) => GetFileInfoCollectionPathSet().Contains(relativePath);

        private IReadOnlyCollection<string> GetFileInfoCollectionPathSet()
        {
            if (_fileInfoCollectionSet == null)
            {
                var tempList = _rpaProjectModel.GetAllFileInfo<TestCaseFileInfo>()
                    .Select(t => _fileSystem.Path.Combine(_testsProject.ProjectDirectory, t.FileName))
                    .ToList();
                _fileInfoCollectionSet = new HashSet<string>(tempList);
            }

            return _fileInfoCollectionSet;
        }

        protected List<TestCaseFileInfo> GetPublishableTestCaseFileInfos()
            => _rpaProjectModel.GetAllFileInfo<TestCaseFileInfo>()
                .Where(t => t.EditingStatus == EditingStatus.PublishContent)
                .ToList();

        /// <summary>
        /// Some test cases share the same workflows but give different outcomes by changing argument values to test cases.
        /// To reduce the file size of the generated JSON, list of invoked workflows will be distinct.
        /// </summary>
        /// <param name="testCasesModel">The object from which the duplicates will be removed.</param>
        protected void MakeInvokedWorkflowsDistinct(TestCasesModelBase testCasesModel)
        {
            testCasesModel.InvokedWorkflows = testCasesModel.InvokedWorkflows.DistinctBy(wf => wf.Name).ToList();
        }

        protected void AddInvokedWorkflow(TestCasesModelBase testCasesModel, WorkflowType workflowType, IReadOnlyCollection<WorkflowArgInfo> workflowArgInfos, string workflowRelativePath, Guid? workflowId = null)
        {
            testCasesModel.InvokedWorkflows.Add(new InvokedWorkflow
            {
                Type = workflowType,
                ArgumentsInfos = workflowArgInfos,
                EntryPointId = workflowId,
                Name = workflowRelativePath
            });
        }

        /// <summary>
        /// Get the unique id of the workflow if it is an entry point in the project.
        /// </summary>
        /// <param name="workflowRelativePath">The relative path of the workflow to the project.</param>
        /// <returns>null if the workflow is not an entry point, otherwise the unique id of the workflow.</returns>
        protected Guid? GetWorkflowIdIfEntryPoint(string workflowRelativePath)
        {
            return GetEntryPointWorkflowsMap().TryGetValue(workflowRelativePath, out var wf) ? wf.UniqueId : null;
        }

        /// <summary>
        /// Get list of ignored files from the project model.
        /// </summary>
        /// <returns>A set with ignored file path with OS agnostic separators.</returns>
        protected HashSet<string> GetIgnoredFiles()
        {
            return _ignoredFiles ??=
                _rpaProjectModel.IgnoredFiles?.Select(f=> f.EnforceSinglePrimaryDirectorySeparator()).ToHashSet()
                ?? [];
        }

        /// <summary>
        /// Map entry points to the workflow paths for quick access.
        /// </summary>
        /// <returns>A dictionary where keys are workflow paths and values the entry point objects from project model.</returns>
        private Dictionary<string, EntryPoint> GetEntryPointWorkflowsMap()
        {
            return _projectModelEntryPointsMap ??=
                _rpaProjectModel.InternalProject?.EntryPoints?.ToDictionary(ep => ep.FilePath, item => item)
                ?? [];
        }

        /// <summary>
        /// Filter the invoked workflows that are ignored.
        /// </summary>
        /// <param name="invokedWorkflows">The list of invoked workflows.</param>
        /// <returns>Filtered list of invoked workflows that are not ignored.</returns>
        protected IReadOnlyCollection<string> FilterIgnoredWorkflows(IReadOnlyCollection<string> invokedWorkflows)
        {
            var ignoredFiles = GetIgnoredFiles();
            return invokedWorkflows.Where(item => !ignoredFiles.Contains(item)).ToList();
        }

        /// <summary>
        /// Get argument information of a workflow.
        /// </summary>
        /// <param name="workflowRelativePath">The relative path of the workflow to the project.</param>
        protected async Task<IReadOnlyCollection<WorkflowArgInfo>> GetWorkflowArgumentsAsync(string workflowRelativePath, bool fast = true)
        {
            try
            {
                IReadOnlyCollection<WorkflowArgumentInfo> result = null;

                if (CodeSourceParseUtil.IsCodeSourceFile(workflowRelativePath))
                {
                    var fullPath = Path.Combine(Path.GetFullPath(_rpaProjectModel.Directory), workflowRelativePath);
                    result = await _utilitiesInProjectProcess.GetArgumentsFromCodeDocument(workflowRelativePath, fullPath);
                }
                else if (_fileSystem.Path.GetExtension(workflowRelativePath) == ".xaml")
                {
                    result = await _utilitiesInProjectProcess.GetWorkflowArguments(workflowRelativePath, fast);
                }
                else
                {
                    throw new NotSupportedException($"The file type <{_fileSystem.Path.GetExtension(workflowRelativePath)}> is not supported.");
                }

                if (result is { Count: > 0 })
                {
                    return result.Select(arg => new WorkflowArgInfo(arg)).ToList();
                }
            }
            catch (Exception e)
            {
                e.Trace();
            }

            return null;
        }
    }
}
