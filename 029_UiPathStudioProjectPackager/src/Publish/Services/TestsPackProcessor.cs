/*
 * Prepares a workflow project for publishing as a test package, building on the process packing
 * pipeline. SetupAsync runs the base setup and then runs these steps in order: it checks that test
 * case and data variation files exist, adds optional coverage-merge and performance-testing
 * workflows depending on the UiPath.Testing.Activities dependency version, generates data setup
 * workflows, excludes unfinished test cases, writes test case metadata and saves. Every generated
 * file path goes into _temporaryFilesToRemove, which Cleanup drains along with the .generated
 * folder and the test case metadata file. UpdateEntryPoints rebuilds entry points from finalized
 * test cases and, for templated ones, first merges their execution templates through the project
 * preprocessor.
 */
using System;
using System.Buffers.Text;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using NuGet.Versioning;
using UiPath.NuGet;
using UiPath.Project;
using UiPath.Project.ProjectData;
using UiPath.Project.ProjectData.Metadata;
using UiPath.Shared;
using UiPath.Shared.Extensions;
using UiPath.Studio.CodedWorkflow.Shared;
using UiPath.Studio.CodedWorkflow.Shared.Enums;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.Models;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.ActivitiesGenerator;
using UiPath.Studio.Contracts.Logs;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.Contracts.Profile;
using UiPath.Studio.Contracts.Publish;
using UiPath.Studio.Contracts.Entities;
using UiPath.Studio.Contracts.Interfaces;
using UiPath.Studio.Platform.PackageInfo;
using UiPath.Studio.ProjectPackager.Publish.Models;
using UiPath.Studio.ProjectPackager.Coverage;
using UiPath.Studio.ProjectPackager.LocalizationResources;
using UiPath.Studio.ProjectPackager.Packager.Models;
using UiPath.Studio.ProjectPreprocessor;
using UiPath.Studio.Shared.Utilities;
using UiPath.Studio.Workflow.Shared.DataVariation.Interfaces;
using UiPath.Studio.Workflow.Shared.DataVariation.Models;
using UiPath.Studio.Workflow.Shared.DataVariation.Workflow;
using UiPath.Studio.Workflow.Shared.DynamicTestData.Exceptions;
using UiPath.Studio.Workflow.Shared.ExecutionTemplates;
using UiPath.Studio.ProjectPackager.Publish.Services.Interfaces;
using UiPath.Studio.ProjectPackager.Performance;
using WorkflowLocalizationResources = UiPath.Studio.Workflow.Shared.LocalizationResources;
using UiPath.WebService.AssemblyGeneration.Web;

namespace UiPath.Studio.ProjectPackager.Publish.Services;

/// <summary>
/// Packs a project whose output is forced to Tests, with one entry point per finalized test case
/// plus private entry points for data setup workflows.
/// </summary>
public sealed class TestsPackProcessor : ProcessPackProcessor
{
    private readonly IWebServiceFileManager _webServiceFileManager;
    private readonly IUserMessageService _userMessageService;
    private readonly IProjectPreprocessorService _projectPreprocessorService;
    private readonly ICoverageMergeWorkflowFactory _coverageMergeWorkflowFactory;
    private readonly IPerformanceTestingWorkflowFactory _performanceTestingWorkflowFactory;
    private readonly IDataVariationMetadataReader _dataVariationMetadataReader;
    private readonly IWorkflowGeneratorRepositoryService _workflowGeneratorRepositoryService;
    private readonly IProfile _profile;
    private readonly ICodedWorkflowDirectoryProviderService _codedWorkflowDirectoryProviderService;
    private readonly ITestCasesMetadataBuilder _testCasesMetadataBuilder;
    private readonly IOutputLoggerService _outputLoggerService;
    /// <summary>
    /// Compared against the dependency version after its prerelease suffix is dropped, so
    /// 1.4.0-beta counts as 1.4.0 and qualifies.
    /// </summary>
    private readonly SemanticVersion MinVersionForCoverageMerge = new(1, 4, 0);
    /// <summary>
    /// Uses the same suffix-free comparison, so 24.10.2-preview qualifies here.
    /// </summary>
    private readonly SemanticVersion MinVersionForPerformanceTesting = new(24, 10, 2);


    /// <summary>
    /// Absolute paths of files generated during setup and entry point updates. Paths whose delete
    /// fails stay in the list, so a later Cleanup can try them again.
    /// </summary>
    private readonly List<string> _temporaryFilesToRemove = new();

    public TestsPackProcessor(TestPackProcessorServices services)
        : base(services.BaseServices, services.Profile)
    {
        _webServiceFileManager = services.WebServiceFileManager;
        _userMessageService = services.MessageBoxService;
        _projectPreprocessorService = services.ProjectPreprocessorService;
        _coverageMergeWorkflowFactory = services.CoverageMergeWorkflowFactory;
        _dataVariationMetadataReader = services.DataVariationMetadataReader;
        _workflowGeneratorRepositoryService = services.WorkflowGeneratorRepositoryService;
        _profile = services.Profile;
        _codedWorkflowDirectoryProviderService = services.CodedWorkflowDirectoryProviderService;
        _performanceTestingWorkflowFactory = services.PerformanceTestingWorkflowFactory;
        _testCasesMetadataBuilder = services.TestCasesMetadataBuilder;
        _outputLoggerService = services.OutputLoggerService;
    }

    /// <summary>
    /// The order matters. Validation reads each DataVariationFilePath before AddSetupWorkflows
    /// clears it. Drafts are excluded before metadata is generated, and SaveProject runs last so it
    /// persists every earlier change to _project.
    /// </summary>
    public override async Task<IWorkflowProject> SetupAsync(IWorkflowProjectModel projectModel, ProjectPublishSettings settings)
    {
        using (_performanceLog.TrackInterval(null))
        {
            await base.SetupAsync(projectModel, settings);
            ValidateTestCases();
            AddCoverageMergeWorkflow();
            AddPerformanceTestingBootloader(settings, projectModel);
            AddSetupWorkflows();
            ExcludeDraftTestCases(projectModel);
            await GenerateTestCasesMetadataAsync(projectModel);
            SaveProject();
            return _project;
        }
    }

    /// <summary>
    /// Only projects whose source output type is Process or Library get test case metadata; Tests
    /// projects and other types skip it.
    /// </summary>
    private async Task GenerateTestCasesMetadataAsync(IWorkflowProjectModel workflowProjectModel)
    {
        var supportedOutputTypes = new List<OutputType>
        {
            OutputType.Process,
            OutputType.Library
        };
        if (!supportedOutputTypes.Contains(workflowProjectModel.OutputType))
        {
            return;
        }
        await _testCasesMetadataBuilder.GenerateProjectTestCaseMetadataAsync(workflowProjectModel, _project);
    }

    /// <summary>
    /// Skipped for Legacy target framework projects. Every test case whose status is not Finalized
    /// is appended to the existing exclusions; names that are already excluded are not
    /// de-duplicated.
    /// </summary>
    private void ExcludeDraftTestCases(IWorkflowProjectModel projectModel)
    {
        if (_project.TargetFramework != TargetFramework.Legacy)
        {
            var draftFullNames = projectModel.GetAllFileInfo<TestCaseFileInfo>()
                .Where(t => t.EditingStatus != EditingStatus.Finalized)
                .Select(s => s.FileName);

            _project.ExcludedFiles = _project.ExcludedFiles.Concat(draftFullNames).ToArray();
        }
    }

    /// <summary>
    /// The project records only the file name of the generated workflow, while the full path is
    /// queued for deletion. An empty path or a missing file from the factory leaves the project
    /// unchanged.
    /// </summary>
    private void AddCoverageMergeWorkflow()
    {
        if (!ShouldAddCoverageMergeWorkflow())
        {
            return;
        }

        var coverageMergeWorkflowPath = _coverageMergeWorkflowFactory.CreateCoverageMergeWorkflow(_project);

        if (!coverageMergeWorkflowPath.IsNullOrWhiteSpace() && _fileSystem.File.Exists(coverageMergeWorkflowPath))
        {
            var coverageMergeWorkflowFileName = _fileSystem.Path.GetFileName(coverageMergeWorkflowPath);
            _project.CoverageMergeWorkflowPath = coverageMergeWorkflowFileName;
            _temporaryFilesToRemove.Add(coverageMergeWorkflowPath);
        }
    }

    /// <summary>
    /// Works like the coverage merge step. When the bootloader is created, it also tags the publish
    /// settings and resets the cached compilation workflows.
    /// </summary>
    private void AddPerformanceTestingBootloader(ProjectPublishSettings projectPublishSettings, IWorkflowProjectModel workflowProjectModel)
    {
        if (!ShouldAddPerformanceTestingWorkflow())
        {
            return;
        }

        var performanceTestingBootloaderPath = _performanceTestingWorkflowFactory.CreatePerformanceTestingBootloader(_project, workflowProjectModel.InternalProject.Name, workflowProjectModel.AllPackages);

        if (!performanceTestingBootloaderPath.IsNullOrWhiteSpace() && _fileSystem.File.Exists(performanceTestingBootloaderPath))
        {
            var performanceTestingBootloaderFileName = _fileSystem.Path.GetFileName(performanceTestingBootloaderPath);
            _project.PerformanceTestingBootloaderPath = performanceTestingBootloaderFileName;
            _temporaryFilesToRemove.Add(performanceTestingBootloaderPath);

            projectPublishSettings.AddTag("UiPathStudioPerformanceTesting");
            _publishCompilationWorkflowProvider.ResetCache();
        }
    }

    /// <summary>
    /// Returns true only when UiPath.Testing.Activities is a dependency and its version parses and
    /// is at least 1.4.0. A missing dependency, an unparsable version or any exception gives false,
    /// and exceptions are traced rather than rethrown.
    /// </summary>
    private bool ShouldAddCoverageMergeWorkflow()
    {
        try
        {
            if (_project.Dependencies.Any(p => p.HasId("UiPath.Testing.Activities")))
            {
                Package testingActivitesPackage = _project.Dependencies.First(p => p.HasId("UiPath.Testing.Activities"));

                // Square brackets are stripped first, so an exact-version string such as [1.4.1]
                // parses as 1.4.1. A range such as [1.0, 2.0) still fails to parse and yields
                // false.
                bool parseSuccess = SemanticVersion.TryParse(testingActivitesPackage.Version.Replace("[", "").Replace("]", ""), out SemanticVersion semVersion);

                if (parseSuccess)
                {
                    // ignore suffix
                    SemanticVersion testActivitiesSemVersion = new(semVersion.Major, semVersion.Minor, semVersion.Patch);

                    // return true if test activities version is equal or greater than the min version
                    return testActivitiesSemVersion >= MinVersionForCoverageMerge;
                }
            }
        }
        catch (Exception e)
        {
            e.Trace();
        }
        return false;
    }

    /// <summary>
    /// Uses the same dependency lookup and parsing as ShouldAddCoverageMergeWorkflow, but with the
    /// 24.10.2 threshold. For example, [24.10.1] parses as 24.10.1, which is below it, so the
    /// result is false.
    /// </summary>
    private bool ShouldAddPerformanceTestingWorkflow()
    {
        try
        {
            if (_project.Dependencies.Any(p => p.HasId("UiPath.Testing.Activities")))
            {
                Package testingActivitesPackage = _project.Dependencies.First(p => p.HasId("UiPath.Testing.Activities"));

                bool parseSuccess = SemanticVersion.TryParse(testingActivitesPackage.Version.Replace("[", "").Replace("]", ""), out SemanticVersion semVersion);

                if (parseSuccess)
                {
                    // ignore suffix
                    SemanticVersion testActivitiesSemVersion = new(semVersion.Major, semVersion.Minor, semVersion.Patch);

                    // return true if test activities version is equal or greater than the min version
                    return testActivitiesSemVersion >= MinVersionForPerformanceTesting;
                }
            }
        }
        catch (Exception e)
        {
            e.Trace();
        }
        return false;
    }

    /// <summary>
    /// Creates one setup test case per distinct data variation file, matching paths
    /// case-insensitively, for finalized test cases whose variation type has a setup generator. New
    /// entries are added only after the loop, so the collection being enumerated is never modified
    /// during iteration.
    /// </summary>
    private void AddSetupWorkflows()
    {
        var dotSetupDirectory = _fileSystem.Path.Combine(_project.ProjectDirectory, ".generated", ".setup");
        var newMergedSetupEntries = new Dictionary<string, TestCaseFileInfo>(PathComparer.OrdinalIgnoreCase);
        var isStartedAnySetup = false;
        // The variation reader is initialized lazily, once, and only if at least one finalized
        // test case exists.
        foreach (var testFileInfo in _project.DesignOptions.FileInfoCollection.OfType<TestCaseFileInfo>().Where(
                     fi => fi.EditingStatus == EditingStatus.Finalized && fi is not null))
        {
            if (!isStartedAnySetup)
            {
                _dataVariationMetadataReader.InitializeForProject(_project.ProjectDirectory);
                isStartedAnySetup = true;
            }

            var dataVariationType = _dataVariationMetadataReader.GetDataVariationType(testFileInfo.DataVariationFilePath);
            // Test cases whose variation type has no setup generator are skipped and keep their
            // DataVariationFilePath.
            if (!_workflowGeneratorRepositoryService.HasSetup(dataVariationType))
            {
                continue;
            }

            // If test cases A and B both use Customers.json, A creates the setup entry with
            // dependents [A] and B adds itself, giving [A, B].
            if (newMergedSetupEntries.TryGetValue(testFileInfo.DataVariationFilePath, out var existingSetupTestCase))
            {
                existingSetupTestCase.DependentTestCaseIds.Add(testFileInfo.TestCaseId);
            }
            else
            {
                var newSetupEntry = CreateNewSetupEntry(testFileInfo, dotSetupDirectory, dataVariationType);
                newMergedSetupEntries.Add(testFileInfo.DataVariationFilePath, newSetupEntry);
            }

            // Cleared only after CreateNewSetupEntry has read the path. From here on the setup
            // entry, not the test case, owns the variation data.
            testFileInfo.DataVariationFilePath = null;
        }

        _project.DesignOptions.FileInfoCollection.AddRange(newMergedSetupEntries.Values);
    }

    /// <summary>
    /// Generates the setup .xaml under .generated/.setup and returns a finalized TestDataSetup
    /// entry. It throws GenerateWorkflowException if generation fails, and SetupIdNotFoundException
    /// if the variation file yields no test case id.
    /// </summary>
    private TestCaseFileInfo CreateNewSetupEntry(TestCaseFileInfo testFileInfo, string setupFolder,
        DataVariationType dataVariationType)
    {
        var dataVariationFilePath = testFileInfo.DataVariationFilePath;
        var dataVariationName = _fileSystem.Path.GetFileNameWithoutExtension(dataVariationFilePath);
        // The variation file name without extension fills the localized name format, so
        // Customers.json produces that formatted name plus .xaml.
        var setupName = string.Format(Studio.ProjectPackager.LocalizationResources.strings.Packager_TestDataSetupWorkflowName, dataVariationName) + ".xaml";
        var setupPath = _fileSystem.Path.Combine(setupFolder, setupName);

        if (!_workflowGeneratorRepositoryService.Get(dataVariationType).GenerateDataWorkflow(setupPath, dataVariationFilePath, _project))
        {
            throw new GenerateWorkflowException(
                string.Format(WorkflowLocalizationResources.strings.GenerateSetupError, testFileInfo.FileName));
        }
        // Stored relative to the project directory with the primary separator, matching how other
        // file infos name their files.
        var relativeSetupPath = setupPath.MakeRelative(_project.ProjectDirectory, performStandardization: false).EnforcePrimaryDirectorySeparator();
        TestCaseFileInfo setupFileInfo = new (relativeSetupPath) { EditingStatus = UiPath.Project.ProjectData.Metadata.EditingStatus.Finalized, TestCaseType = TestCaseType.TestDataSetup };

        // The setup id comes from the variation file itself, so the same variation always maps to
        // the same setup test case id.
        var setupTestCaseId = GetSetupTestCaseId(dataVariationFilePath.MakeAbsolute(_project.ProjectDirectory), dataVariationType);
        if (setupTestCaseId == Guid.Empty)
        {
            throw new SetupIdNotFoundException(
                string.Format(Studio.ProjectPackager.LocalizationResources.ExceptionMessages.SetupIdNotFound, dataVariationName));
        }

        setupFileInfo.TestCaseId = setupTestCaseId;
        // Starts with the triggering test case; AddSetupWorkflows appends later test cases that
        // share the same variation file.
        setupFileInfo.DependentTestCaseIds = new List<Guid> { testFileInfo.TestCaseId };
        // Registers the setup workflow as a private entry point, keyed by the setup test case id.
        _project.EntryPoints.Add(new EntryPoint
        {
            FilePath = setupFileInfo.FileName,
            UniqueId = setupFileInfo.TestCaseId,
            IsPrivate = true
        });
        _temporaryFilesToRemove.Add(setupPath);

        return setupFileInfo;
    }

    /// <summary>
    /// Only TestDataQueue and Entity variations can yield an id. Any other type, a missing file, a
    /// null deserialization result or a parse exception returns Guid.Empty, and exceptions are
    /// traced.
    /// </summary>
    private Guid GetSetupTestCaseId(string dataVariationFileAbsolutPath, DataVariationType dataVariationType)
    {
        if(_fileSystem.File.Exists(dataVariationFileAbsolutPath))
        {
            try
            {
                return dataVariationType switch
                {
                    DataVariationType.TestDataQueue => JsonParser.DeserializeObject<TestDataQueueVariationModel>(_fileSystem.File.ReadAllText(dataVariationFileAbsolutPath), TypeNameHandling.None)?.TestCaseId ?? Guid.Empty,
                    DataVariationType.Entity => JsonParser.DeserializeObject<EntitiesVariationModel>(
                        _fileSystem.File.ReadAllText(dataVariationFileAbsolutPath), TypeNameHandling.None)?.TestCaseId ?? Guid.Empty,
                    _ => Guid.Empty
                };
            }
            catch(Exception e)
            {
                e.Trace();
            }
        }

        return Guid.Empty;
    }

    /// <summary>
    /// The name resolves in this order: an explicit PackageName; for a Tests source project, its
    /// display name; otherwise the name from Extensions.GetTestCasesProjectName. Excluded files are
    /// reset to the defaults, so the source project's own exclusions do not carry over.
    /// </summary>
    protected override IWorkflowProject CloneWorkflowProject(IWorkflowProjectModel projectModel)
    {
        var project = base.CloneWorkflowProject(projectModel);
        var isTestCasesProject = projectModel.OutputType == OutputType.Tests;

        project.Name = _settings.PackageName ?? (isTestCasesProject
            ? GetPackageNameFromProjectName(projectModel)
            : Extensions.GetTestCasesProjectName(project));

        project.DesignOptions.OutputType = OutputType.Tests;
        project.ExcludedFiles = WorkflowProject.DefaultExcludedFiles;

        return project;
    }

    private string GetPackageNameFromProjectName(IProject project)
    {
        // Spaces become dots, so My Test Project becomes My.Test.Project.
        return project.DisplayName.Replace(' ', '.');
    }

    /// <summary>
    /// Yields glob patterns covering everything under .variations and .generated; the generated
    /// setup and merged workflows live under .generated.
    /// </summary>
    protected override IEnumerable<string> ForceInclude()
    {
        yield return _fileSystem.Path.Combine(".variations", "**");
        yield return _fileSystem.Path.Combine(".generated", "**");
    }

    /// <summary>
    /// Adds no exclusion patterns of its own.
    /// </summary>
    protected override IEnumerable<string> ExcludeInternal()
    {
        return Enumerable.Empty<string>();
    }

    /// <summary>
    /// Collects every missing file before throwing, so each message lists all offenders. Missing
    /// test case files are reported first, so if both kinds are missing only that exception is
    /// thrown. Both paths are resolved against the project directory, and a null
    /// DataVariationFilePath means the test case has no variation to check.
    /// </summary>
    private void ValidateTestCases()
    {
        if (_project?.DesignOptions?.FileInfoCollection is null)
        {
            return;
        }

        List<TestCaseFileInfo> missingEntryPoints = new ();
        List<TestCaseFileInfo> missingDataVariations = new ();

        foreach (var fileInfo in _project.DesignOptions.FileInfoCollection.OfType<TestCaseFileInfo>())
        {
            if (!_fileSystem.File.Exists(Path.Combine(_project.ProjectDirectory, fileInfo.FileName)))
            {
                missingEntryPoints.Add(fileInfo);
            }

            if (fileInfo.DataVariationFilePath is not null && !_fileSystem.File.Exists(Path.Combine(_project.ProjectDirectory, fileInfo.DataVariationFilePath)))
            {
                missingDataVariations.Add(fileInfo);
            }
        }

        if (missingEntryPoints.Any())
        {
            throw new FileNotFoundException(string.Format(
                Studio.ProjectPackager.LocalizationResources.ExceptionMessages.MissingTestCases,
                string.Join(", ", missingEntryPoints.Select(t => t.FileName))));
        }
        if (missingDataVariations.Any())
        {
            throw new FileNotFoundException(string.Format(Studio.ProjectPackager.LocalizationResources.ExceptionMessages.MissingDataVariations,
                string.Join(", ", missingDataVariations.Select(t => t.FileName))));
        }
    }

    /// <summary>
    /// Web service files, the .generated folder and the metadata file are removed only when a
    /// project model exists, while temporary files and base cleanup are always attempted. An
    /// exception is logged as an error instead of rethrown, which skips the remaining steps in the
    /// try block. The project.json cleanup in the current working directory always runs.
    /// </summary>
    public override void Cleanup()
    {
        try
        {
            if (_projectModel != null)
            {
                _webServiceFileManager.CleanWebServicesFromRoot(_projectModel.Directory, _projectModel.ReferencedWebServices.Select(rws => rws.ToProjectWebService()).ToList());
                RemoveGenaratedFolder();
                RemoveTestCasesMetadataFile();
            }
            RemoveTemporaryFiles();
            base.Cleanup();
        }
        catch (Exception ex)
        {
            _outputLoggerService.Log(new LogEventArgs(DateTime.Now, ex.Message, UiPath.Models.LogLevel.Error));
        }
        finally
        {
            ProjectFileCleanup.Cleanup(Path.Combine(_fileSystem.Directory.GetCurrentDirectory(), "project.json"));
        }
    }
    
    /// <summary>
    /// Deletes .tmh/testCases.json under the project model directory if it exists. Delete failures
    /// are traced and not rethrown, and the method relies on _projectModel being set.
    /// </summary>
    public void RemoveTestCasesMetadataFile()
    {
        var testCasesMetadataFilePath = _fileSystem.Path.Combine(_projectModel.Directory, ".tmh", "testCases.json");
        if (_fileSystem.File.Exists(testCasesMetadataFilePath))
        {
            try
            {
                _fileSystem.File.Delete(testCasesMetadataFilePath);
            }
            catch (Exception e)
            {
                e.Trace();
            }
        }
    }

    /// <summary>
    /// Files that are already gone count as removed, while failed deletes stay queued for another
    /// attempt. Removal happens in a second loop because changing a List during its foreach would
    /// throw InvalidOperationException.
    /// </summary>
    private void RemoveTemporaryFiles()
    {
        var deletedFiles = new List<string>();
        foreach (var file in _temporaryFilesToRemove)
        {
            if (_fileSystem.File.Exists(file))
            {
                try
                {
                    _fileSystem.File.Delete(file);
                    deletedFiles.Add(file);
                }
                catch
                {
                    // Ignore
                }
            }
            else
            {
                deletedFiles.Add(file);
            }
        }
        foreach (var file in deletedFiles)
        {
            _temporaryFilesToRemove.Remove(file);
        }
    }

    /// <summary>
    /// Rebuilds all entry points from finalized test cases. Templated test cases are merged first,
    /// which rewrites their FileName to the generated output, so the entry points added afterwards
    /// point at the merged workflows. Argument metadata is then refreshed for every entry point.
    /// </summary>
    protected override async Task UpdateEntryPoints()
    {
        _project.EntryPoints?.Clear();
        var fileInfos = _project.DesignOptions.FileInfoCollection.OfType<TestCaseFileInfo>().Where(fi => fi.EditingStatus == EditingStatus.Finalized).ToArray();

        // The project counts as coded when the compilation provider returns at least one C# source
        // file.
        var isCodedWorkflowProject = _publishCompilationWorkflowProvider.GetCSharpSourceFiles().Any();
        await GenerateTemplatedEntryPoints(
            fileInfos.Where(i => !string.IsNullOrEmpty(i.ExecutionTemplatePath)).ToArray(),
            _projectModel.ReferencedAssemblies,
            isCodedWorkflowProject);
        foreach (var info in fileInfos)
        {
            _project.EntryPoints.Add(new EntryPoint
            {
                FilePath = info.FileName,
                UniqueId = info.TestCaseId
            });
        }
        await _argumentsUpdater.UpdateEntryPointsArguments(_project);
    }

    /// <summary>
    /// Maps each test case by its absolute path so that merge request results can be matched back
    /// to it. Stale top-level .xaml files in .generated are deleted before preprocessing. The
    /// preprocessor runs only when there are merge requests, but every request's output path is
    /// queued for cleanup either way.
    /// </summary>
    private async Task GenerateTemplatedEntryPoints(TestCaseFileInfo[] testCaseFileInfos,
        IEnumerable<string> dependencies, bool isCodedWorkflowProject = false)
    {
        var preprocessorOutputDirectory = _fileSystem.Path.Combine(_project.ProjectDirectory, ".generated");
        var testCaseFileInfosByFileNameMap = testCaseFileInfos.ToDictionary(i => _fileSystem.Path.Combine(_project.ProjectDirectory, i.FileName));
        var executionTemplateMergeRequestFactory = new ExecutionTemplateMergeRequestFactory(_project,
            _fileSystem, new
                UiPath.Studio.App.Project.StudioProjectPackagePathResolver(_projectModel));
        var mergeRequests = executionTemplateMergeRequestFactory.GenerateMergeRequests(testCaseFileInfos, preprocessorOutputDirectory);
        RemoveGeneratedWorkflows(preprocessorOutputDirectory);
        mergeRequests.ForEach(r => _temporaryFilesToRemove.Add(r.OutputPath));
        if (mergeRequests.Any())
        {
            var codedWorkflowGeneratorRequests = new List<CodeGenerationRequest>();

            var codedServicesOutputPath = _codedWorkflowDirectoryProviderService.GetCodedWorkflowServicesPath(_project.ProjectDirectory);
            var objectRepositoryOutputPath = _codedWorkflowDirectoryProviderService.GetCodedWorkflowObjectsPath(_project.ProjectDirectory);
            var isConnectionsFlagEnabled = _profile.GetFlag("EnableConnectionsForCodedWorkflows");
            if (isCodedWorkflowProject)
            {
                // For coded projects, the design-time build assembly path is added to the
                // dependencies when present, and generation of the services and object repository
                // files is requested.
                var buildTasksRedirectionDownloadPath =
                    _codedWorkflowDirectoryProviderService.GetDesignTimeBuildAssemblyInfo(_project.ProjectDirectory).Item1;

                if (!string.IsNullOrEmpty(buildTasksRedirectionDownloadPath))
                {
                    dependencies = dependencies.Concat([buildTasksRedirectionDownloadPath]);
                }

                AddCodedWorkflowGenerationRequest(codedWorkflowGeneratorRequests, codedServicesOutputPath, isConnectionsFlagEnabled);
                AddObjectRepositoryGenerationRequest(codedWorkflowGeneratorRequests, objectRepositoryOutputPath);
            }

            await _projectPreprocessorService.RunAsync(mergeRequests, codedWorkflowGeneratorRequests, _project, dependencies, _loadingFormService, _userMessageService);
        }

        // Points each templated test case at its merged output. The path is relative to the
        // project directory, so a file under .generated becomes .generated plus its file name.
        mergeRequests.ForEach(r =>
        {
            testCaseFileInfosByFileNameMap[r.WorkflowPath].FileName = r.OutputPath
                .MakeRelative(_project.ProjectDirectory, performStandardization: false)
                .EnforcePrimaryDirectorySeparator();
        });
    }

    /// <summary>
    /// Requested only when the object repository file does not exist yet, so an existing file is
    /// reused.
    /// </summary>
    private void AddObjectRepositoryGenerationRequest(List<CodeGenerationRequest> codeGenReqs, string objectsPath)
    {
        if (!_fileSystem.File.Exists(objectsPath))
        {
            codeGenReqs.Add(new CodeGenerationRequest
            {
                Type = CodeGenerationType.ObjectRepositoryGeneratorType,
                OutputPath = objectsPath,
                ProjectDirectory = _project.ProjectDirectory
            });
        }
    }

    /// <summary>
    /// Requested only when the services file is missing. The connections flag is passed as the
    /// string True or False.
    /// </summary>
    private void AddCodedWorkflowGenerationRequest(List<CodeGenerationRequest> codeGenReqs, string codedServicesPath, bool isConnectionsFlagEnabled)
    {
        if (!_fileSystem.File.Exists(codedServicesPath))
        {
            codeGenReqs.Add(new CodeGenerationRequest
            {
                Type = CodeGenerationType.CodedWorkflowsServicesFile,
                OutputPath = codedServicesPath,
                ProjectDirectory = _project.ProjectDirectory,
                Options = new()
                {
                    { "IsConnectionsFlagEnabled", isConnectionsFlagEnabled.ToString() }
                }
            });
        }
    }

    /// <summary>
    /// Creates the output directory if it is absent. Otherwise it deletes only the .xaml files at
    /// its top level, leaving subfolders such as .setup untouched.
    /// </summary>
    private void RemoveGeneratedWorkflows(string preprocessorOutputDirectory)
    {
        if (!_fileSystem.Directory.Exists(preprocessorOutputDirectory))
        {
            _fileSystem.Directory.CreateDirectory(preprocessorOutputDirectory);
            return;
        }

        var workflowsInsideOutputDirectory = _fileSystem.Directory.EnumerateFiles(preprocessorOutputDirectory, "*.xaml");
        foreach (var workflowPath in workflowsInsideOutputDirectory)
        {
            _fileSystem.File.Delete(workflowPath);
        }
    }

    /// <summary>
    /// The recursive delete also removes .setup and the merged workflows generated during packing.
    /// </summary>
    private void RemoveGenaratedFolder()
    {
        _fileSystem.Directory.Delete(_fileSystem.Path.Combine(_projectModel.Directory, ".generated"), true);
    }
}
