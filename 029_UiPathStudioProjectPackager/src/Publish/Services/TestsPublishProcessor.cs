/*
 * Prepares a cloned workflow project for publishing as a test package, then deletes the files it
 * created along the way. SetupAsync runs the base setup and checks that every test case and data
 * variation file exists. It then may add a coverage merge workflow, generates shared setup
 * workflows for data variations that need one, excludes non-ready test cases and builds test case
 * metadata before saving. UpdateEntryPoints rebuilds entry points from ready test cases; those
 * with an execution template are first merged into workflows under ".generated", and their file
 * names are repointed there. Generated paths collect in _temporaryFilesToRemove, which Cleanup
 * deletes along with ".generated" and the test case metadata file.
 */
using Newtonsoft.Json;
using NuGet.Versioning;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UiPath.ActivityPreprocessor.Options;
using UiPath.Project;
using UiPath.Project.ProjectData;
using UiPath.Project.ProjectData.Metadata;
using UiPath.Shared;
using UiPath.Shared.Extensions;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.ActivitiesGenerator;
using UiPath.Studio.Contracts.Interfaces;
using UiPath.Studio.Contracts.ValidationServices;
using UiPath.Studio.Plugin.Workflow.Contracts.DataVariation.Models;
using UiPath.Studio.ProjectPackager.Publish.Models;
using UiPath.Studio.Plugin.Workflow.Contracts.Testing.DataVariation;
using UiPath.Studio.Plugin.Workflow.Contracts.Testing.DataVariation.Interfaces;
using UiPath.Studio.Plugin.Workflow.Shared.ActivitiesGenerator;
using UiPath.Studio.Plugin.Workflow.Shared.Extensions;
using UiPath.Studio.ProjectPackager.Coverage;
using UiPath.Studio.ProjectPackager.Packager.Models;
using UiPath.Studio.ProjectPackager.Publish.Services.Interfaces;
using UiPath.Studio.ProjectPreprocessor;
using UiPath.Studio.Shared.Utilities;
using UiPath.Studio.Workflow.Shared.DynamicTestData.Exceptions;
using UiPath.Studio.Workflow.Shared.ExecutionTemplates;
using EditingStatus = UiPath.Project.ProjectData.Metadata.EditingStatus;
using Extensions = UiPath.Studio.Plugin.Workflow.Shared.Components.Testing.Metadata.Extensions;
using IWorkflowProjectModel = UiPath.Studio.Plugin.Workflow.Contracts.Project.IWorkflowProjectModel;
using OutputType = UiPath.Project.ProjectData.OutputType;
using TestCaseType = UiPath.Project.ProjectData.Metadata.TestCaseType;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
    /// <summary>
    /// Uses inherited state such as _project, _projectModel, _fileSystem and _settings; SetupAsync
    /// calls the base setup before any step here that reads _project.
    /// </summary>
    public sealed class TestsPublishProcessor : ProcessPublishProcessor
    {
        private readonly IWebServiceFileManager _webServiceFileManager;
        private readonly IUserMessageService _userMessageService;
        private readonly IProjectPreprocessorService _projectPreprocessorService;
        private readonly ICoverageMergeWorkflowFactory _coverageMergeWorkflowFactory;
        private readonly IDataVariationMetadataReader _dataVariationMetadataReader;
        private readonly IWorkflowGeneratorRepositoryService _workflowGeneratorRepositoryService;
        private readonly Contracts.Profile.IProfile _profile;
        private readonly ICodedWorkflowDirectoryProviderService _codedWorkflowDirectoryProviderService;
        private readonly ITestCasesMetadataBuilder _testCasesMetadataBuilder;

        /// <summary>
        /// Only the major, minor and patch parts of the dependency version are compared against
        /// this value, so a prerelease such as 1.4.0-beta is treated as 1.4.0 and qualifies.
        /// </summary>
        private readonly SemanticVersion
            MinVersionForCoverageMerge =
                new SemanticVersion(1,
                    4,
                    0); // The minimum version of UiPath.Testing.Activities which supports including coverage info in a test run

        /// <summary>
        /// For temporary files, outside of the project, that need deletion upon publishing
        /// </summary>
        private readonly List<string> _temporaryFilesToRemove = new List<string>();

        /// <summary>
        /// Unpacks the service bundle into fields; the profile goes to the base constructor and is
        /// also kept here for reading feature flags when generating coded workflow wrappers.
        /// </summary>
        public TestsPublishProcessor(TestPublishProcessorServices services) : base(services.BaseServices, services.Profile)
        {
            _webServiceFileManager = services.WebServiceFileManager;
            _userMessageService = services.MessageBoxService;
            _projectPreprocessorService = services.ProjectPreprocessorService;
            _coverageMergeWorkflowFactory = services.CoverageMergeWorkflowFactory;
            _dataVariationMetadataReader = services.DataVariationMetadataReader;
            _workflowGeneratorRepositoryService = services.WorkflowGeneratorRepositoryService;
            _profile = services.Profile;
            _codedWorkflowDirectoryProviderService = services.CodedWorkflowDirectoryProviderService;
            _testCasesMetadataBuilder = services.TestCasesMetadataBuilder;
        }


        public override async Task<IWorkflowProject> SetupAsync(IWorkflowProjectModel projectModel, ProjectPublishSettings settings)
        {
            // Must run first, because every following step reads or changes _project.
            await base.SetupAsync(projectModel, settings);

            // Validation comes before any generation step, so a missing file throws before any
            // temporary workflow is created or queued for deletion.
            ValidateTestCases();
            AddCoverageMergeWorkflow();
            // Reads the data variation files that validation has just confirmed exist, and clears
            // DataVariationFilePath on each test case that receives a setup workflow.
            AddSetupWorkflows();
            // Exclusions are taken from the source model's file infos, not from the cloned
            // project.
            ExcludeDraftTestCases(projectModel);
            await GenerateTestCasesMetadataAsync(projectModel);

            // Persists the changes made by all the steps above.
            SaveProject();

            return _project;
        }

        /// <summary>
        /// Tests the source model's output type, because the cloned project's output type was
        /// already forced to Tests; a source project that is itself a Tests project gets no
        /// metadata.
        /// </summary>
        private async Task GenerateTestCasesMetadataAsync(IWorkflowProjectModel workflowProjectModel)
        {
            if (!new[] { OutputType.Process, OutputType.Library }.Contains(workflowProjectModel.OutputType))
            {
                return;
            }

            await _testCasesMetadataBuilder.GenerateProjectTestCaseMetadataAsync(workflowProjectModel, _project);
        }

        /// <summary>
        /// Appends the file names of test cases whose status is not Ready to the exclusions, which
        /// start as the defaults set in CloneWorkflowProject; a Legacy target framework keeps every
        /// test case.
        /// </summary>
        private void ExcludeDraftTestCases(IWorkflowProjectModel projectModel)
        {
            if (_project.TargetFramework != TargetFramework.Legacy)
            {
                _project.ExcludedFiles = _project.ExcludedFiles
                    .Concat(projectModel.GetAllFileInfo<TestCaseFileInfo>()
                        .Where(t => t.EditingStatus != EditingStatus.Ready)
                        .Select(s => s.FileName))
                    .ToArray();
            }
        }
        /// <summary>
        /// Asks the factory for a workflow only when the testing activities dependency is new
        /// enough. Only the file name is stored on the project, while the full path is queued for
        /// deletion in Cleanup. An empty path or a missing file leaves the project unchanged.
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
                var fileName = _fileSystem.Path.GetFileName(coverageMergeWorkflowPath);
                _project.CoverageMergeWorkflowPath = fileName;

                _temporaryFilesToRemove.Add(coverageMergeWorkflowPath);
            }
        }

        /// <summary>
        /// Returns false when the dependency is absent, when its version does not parse, or when
        /// anything throws (the exception is traced).
        /// </summary>
        private bool ShouldAddCoverageMergeWorkflow()
        {
            try
            {
                if (_project.Dependencies.Any(p => p.HasId("UiPath.Testing.Activities")))
                {
                    // Uses the same predicate as the Any check just above, so First always finds a
                    // match here.
                    var testingActivitiesPackage = _project.Dependencies.First(p => p.HasId("UiPath.Testing.Activities"));

                    // We remove any "[" or "]" brackets that might be used to specify a certain range of versions,
                    // because SemanticVersion does not accept them when parsing
                    if (SemanticVersion.TryParse(testingActivitiesPackage.Version.Replace("[", "").Replace("]", ""), out var packageVersion))
                    {
                        // Rebuilding the version without its prerelease label avoids 1.4.0-alpha
                        // sorting below 1.4.0. For example, "[1.3.9]" becomes 1.3.9, which is
                        // below 1.4.0, so the result is false; a range such as "[1.4.0, )" still
                        // fails to parse and also gives false.
                        return new SemanticVersion(packageVersion.Major, packageVersion.Minor, packageVersion.Patch) >= MinVersionForCoverageMerge;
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
        /// Generates one setup workflow per distinct data variation file whose type has a setup
        /// generator, and shares it among every ready test case that uses that file. Each setup
        /// entry records the ids of those test cases in DependentTestCaseIds. The new entries are
        /// added to the project's file infos after the loop.
        /// </summary>
        private void AddSetupWorkflows()
        {

            // Setup workflows go under .generated/.setup, which ForceInclude packages and Cleanup
            // deletes with the rest of .generated.
            var setupFolder = _fileSystem.Path.Combine(_project.ProjectDirectory, ".generated", ".setup");
            var setupScripts = new Dictionary<string, TestCaseFileInfo>(PathComparer.OrdinalIgnoreCase);

            // The reader is initialized lazily, on the first ready test case, so a project without
            // any ready test cases never touches it.
            var hasInitializedDataVariationReader = false;
            foreach (var testFileInfo in _project.DesignOptions.FileInfoCollection.OfType<TestCaseFileInfo>().Where(fi => fi.EditingStatus == EditingStatus.Ready && fi is not null))
            {
                if (!hasInitializedDataVariationReader)
                {
                    _dataVariationMetadataReader.InitializeForProject(_project.ProjectDirectory);
                    hasInitializedDataVariationReader = true;
                }

                var dataVariationType = _dataVariationMetadataReader.GetDataVariationType(testFileInfo.DataVariationFilePath);
                if (!_workflowGeneratorRepositoryService.HasSetup(dataVariationType))
                {
                    // Test cases whose variation type has no setup keep their
                    // DataVariationFilePath, because this skips the clearing at the end of the
                    // loop.
                    continue;
                }

                // test case files that depends on the same setup workflow reference in setupScripts the same TestCaseFileInfo object
                if (setupScripts.TryGetValue(testFileInfo.DataVariationFilePath, out var testCaseSetupFileInfo))
                {
                    testCaseSetupFileInfo.DependentTestCaseIds.Add(testFileInfo.TestCaseId);
                }
                else
                {
                    var newSetupScript = CreateNewSetupEntry(testFileInfo, setupFolder, dataVariationType);
                    setupScripts.Add(testFileInfo.DataVariationFilePath, newSetupScript);
                }

                // The test case no longer points at the variation file once a setup workflow has
                // been produced for it.
                testFileInfo.DataVariationFilePath = null;
            }

            // Added after the loop, because adding to FileInfoCollection while the foreach
            // enumerates it would break the enumeration.
            _project.DesignOptions.FileInfoCollection.AddRange(setupScripts.Values);
        }

        /// <summary>
        /// Writes the setup workflow with the generator for the variation type, builds a ready
        /// Setup-type file info for it and registers it as a private entry point. Throws
        /// GenerateWorkflowException when generation fails and SetupIdNotFoundException when no id
        /// can be read from the variation file.
        /// </summary>
        private TestCaseFileInfo CreateNewSetupEntry(TestCaseFileInfo testFileInfo, string setupFolder, DataVariationType dataVariationType)
        {
            var variationFileName = _fileSystem.Path.GetFileNameWithoutExtension(testFileInfo.DataVariationFilePath);
            // The file name is the localized setup-name format filled with the variation file name
            // without its extension, followed by ".xaml", placed in setupFolder.
            var setupFileName = _fileSystem.Path.Combine(setupFolder,
                                              string.Format(LocalizationResources.strings.Packager_TestDataSetupWorkflowName, variationFileName)) +
                                              ".xaml";

            var generator = _workflowGeneratorRepositoryService.Get(dataVariationType);

            if (!generator.GenerateDataWorkflow(setupFileName, testFileInfo.DataVariationFilePath, _project))
            {
                throw new GenerateWorkflowException(
                    string.Format(
                        UiPath.Studio.Workflow.Shared.LocalizationResources.strings.GenerateSetupError,
                        testFileInfo.FileName));
            }

            // Stored relative to the project directory with the primary separator, whereas the
            // generator received the absolute path.
            var setupTestCaseFileInfo = new TestCaseFileInfo(setupFileName.MakeRelative(_project.ProjectDirectory, false).EnforcePrimaryDirectorySeparator())
            {
                EditingStatus = EditingStatus.Ready,
                TestCaseType = TestCaseType.Setup
            };

            // The setup's id comes from the variation file's own TestCaseId; Guid.Empty covers a
            // missing file, an unhandled variation type or a parse failure.
            var setupIdTestCase = GetSetupTestCaseId(testFileInfo.DataVariationFilePath.MakeAbsolute(_project.ProjectDirectory), dataVariationType);

            if (setupIdTestCase == Guid.Empty)
            {
                throw new SetupIdNotFoundException(string.Format(LocalizationResources.ExceptionMessages.SetupIdNotFound, variationFileName));
            }

            setupTestCaseFileInfo.TestCaseId = setupIdTestCase;
            // Starts with the test case that triggered creation; later test cases sharing the
            // variation are appended in AddSetupWorkflows.
            setupTestCaseFileInfo.DependentTestCaseIds = new List<Guid> { testFileInfo.TestCaseId };

            _project.EntryPoints.Add(new EntryPoint { FilePath = setupTestCaseFileInfo.FileName, UniqueId = setupTestCaseFileInfo.TestCaseId, IsPrivate = true });

            _temporaryFilesToRemove.Add(setupFileName);

            return setupTestCaseFileInfo;
        }

        /// <summary>
        /// Only DataQueue and DataFabric variations are read; any other type falls through to
        /// Guid.Empty, as do a missing file or a deserialization exception (which is traced).
        /// </summary>
        private Guid GetSetupTestCaseId(string dataVariationFileAbsolutPath, DataVariationType dataVariationType)
        {
            if (_fileSystem.File.Exists(dataVariationFileAbsolutPath))
            {
                try
                {
                    switch (dataVariationType)
                    {
                        case DataVariationType.DataQueue:
                            {
                                var json = _fileSystem.File.ReadAllText(dataVariationFileAbsolutPath);
                                // TypeNameHandling.None means type hints inside the JSON do not
                                // select which types get created; null JSON content yields
                                // Guid.Empty.
                                var dataVariation = json.DeserializeObject<Studio.Plugin.Workflow.Testing.DataVariation.Metadata.TestDataQueueVariationModel>(TypeNameHandling.None);
                                return dataVariation?.TestCaseId ?? Guid.Empty;

                            }
                        case DataVariationType.DataFabric:
                            {
                                var json = _fileSystem.File.ReadAllText(dataVariationFileAbsolutPath);
                                var dataVariation = json.DeserializeObject<UiPath.Studio.Plugin.Workflow.Testing.DataVariation.EntitiesVariationModel>(TypeNameHandling.None);
                                return dataVariation?.TestCaseId ?? Guid.Empty;
                            }
                    }
                }
                catch (Exception e)
                {
                    e.Trace();
                }
            }

            return Guid.Empty;
        }

        /// <summary>
        /// Names the cloned project and forces it to be a Tests package. An explicit PackageName
        /// setting always wins. Otherwise a Tests project named "My Tests" becomes "My.Tests", and
        /// other output types take the test-cases name derived from the clone.
        /// </summary>
        protected override IWorkflowProject CloneWorkflowProject(IWorkflowProjectModel projectModel)
        {
            var clonedProject = base.CloneWorkflowProject(projectModel);

            var isSimpleTest = projectModel.OutputType == OutputType.Tests;

            clonedProject.Name = _settings.PackageName ?? (isSimpleTest
                ? GetPackageNameFromProjectName(projectModel)
                : Extensions.GetTestCasesProjectName(clonedProject));

            clonedProject.DesignOptions.OutputType = OutputType.Tests;

            // Resets exclusions to the defaults, dropping the source project's own exclusions;
            // ExcludeDraftTestCases later appends draft test cases to them.
            clonedProject.ExcludedFiles = WorkflowProject.DefaultExcludedFiles;

            return clonedProject;
        }

        /// <summary>
        /// Replaces only spaces with dots; every other character is kept as is.
        /// </summary>
        private string GetPackageNameFromProjectName(IProject project)
        {
            return project.DisplayName.Replace(' ', '.');
        }

        /// <summary>
        /// Glob patterns relative to the project directory, so variation files and generated
        /// workflows are packaged even when they would otherwise be left out.
        /// </summary>
        protected override IEnumerable<string> ForceInclude()
        {
            // inject .variations folder (for file variations approach)
            yield return _fileSystem.Path.Combine(".variations", "**");
            // inject .generated folder (for source code variation)
            yield return _fileSystem.Path.Combine(".generated", "**");
        }

        /// <summary>
        /// Adds no exclusions of its own to the base list.
        /// </summary>
        protected override IEnumerable<string> ExcludeInternal()
        {
            return Enumerable.Empty<string>();
        }

        /// <summary>
        /// Checks every test case, drafts included, and collects all missing files so the error
        /// names each one. Missing test case files are reported before missing variations, so when
        /// both occur only the test case message is thrown. The variations message lists the test
        /// case file names, not the variation paths.
        /// </summary>
        private void ValidateTestCases()
        {
            // Returns without checking anything when the project, its design options or the file
            // info collection is null.
            if (_project?.DesignOptions?.FileInfoCollection is null)
            {
                return;
            }

            var missingTestCases = new List<TestCaseFileInfo>();
            var missingDataVariations = new List<TestCaseFileInfo>();

            foreach (var testCase in _project.DesignOptions.FileInfoCollection.OfType<TestCaseFileInfo>())
            {
                if (!_fileSystem.File.Exists(Path.Combine(_project.ProjectDirectory, testCase.FileName)))
                {
                    missingTestCases.Add(testCase);
                }

                if (testCase.DataVariationFilePath is not null && !_fileSystem.File.Exists(Path.Combine(_project.ProjectDirectory, testCase.DataVariationFilePath)))
                {
                    missingDataVariations.Add(testCase);
                }
            }

            if (missingTestCases.Any())
            {
                throw new FileNotFoundException(
                    string.Format(
                        LocalizationResources.ExceptionMessages.MissingTestCases,
                        string.Join(", ", missingTestCases.Select(t => t.FileName))));
            }

            if (missingDataVariations.Any())
            {
                throw new FileNotFoundException(
                    string.Format(
                        LocalizationResources.ExceptionMessages.MissingDataVariations,
                        string.Join(", ", missingDataVariations.Select(t => t.FileName))));
            }
        }

        /// <summary>
        /// Project-model cleanup runs only when a model was set; deleting temporary files and the
        /// base cleanup always run.
        /// </summary>
        public override void Cleanup()
        {
            if (_projectModel != null)
            {
                // Cleanup the web services that have been copied to ".local" folder
                _webServiceFileManager.CleanWebServicesFromRoot(_projectModel.Directory, _projectModel.ReferencedWebServices.Select(rws => rws.ToProjectWebService()).ToList());

                // Deletes .generated recursively, which removes both setup and templated
                // workflows.
                RemoveGenaratedFolder();
                RemoveTestCasesMetadataFile();
            }

            // Runs after the folder is deleted, so queued files that are already gone are simply
            // dropped from the list.
            RemoveTemporaryFiles();
            base.Cleanup();
        }

        /// <summary>
        /// Deletes .tmh/testCases.json under the model directory; a failed delete is traced and not
        /// rethrown.
        /// </summary>
        public void RemoveTestCasesMetadataFile()
        {
            var tmhPath = _fileSystem.Path.Combine(_projectModel.Directory, ".tmh", "testCases.json");
            if (_fileSystem.File.Exists(tmhPath))
            {
                try
                {
                    _fileSystem.File.Delete(tmhPath);
                }
                catch (Exception ex)
                {
                    ex.Trace();
                }
            }
        }

        /// <summary>
        /// Files that fail to delete stay queued, so a later call can retry them; files already
        /// missing count as removed. Removal happens in a second loop because changing the list
        /// inside its own foreach would throw.
        /// </summary>
        private void RemoveTemporaryFiles()
        {
            var sucessfullyRemovedFiles = new List<string>();
            foreach (var file in _temporaryFilesToRemove)
            {
                if (_fileSystem.File.Exists(file))
                {
                    try
                    {
                        _fileSystem.File.Delete(file);
                        sucessfullyRemovedFiles.Add(file);
                    }
                    catch
                    {
                        // ignored
                    }
                }
                else
                {
                    sucessfullyRemovedFiles.Add(file);
                }
            }

            foreach (var file in sucessfullyRemovedFiles)
            {
                _temporaryFilesToRemove.Remove(file);
            }
        }

        /// <summary>
        /// Rebuilds entry points from ready test cases only. Templated test cases are merged first,
        /// which rewrites their FileName to the generated output, so the entry points added
        /// afterwards point at the merged workflows. Arguments are refreshed last from the final
        /// list.
        /// </summary>
        protected override async Task UpdateEntryPoints()
        {
            _project.EntryPoints?.Clear();

            var fileInfos = _project.DesignOptions
                .FileInfoCollection
                .OfType<TestCaseFileInfo>()
                /* Draft test cases are not published */
                .Where(fi => fi.EditingStatus == EditingStatus.Ready)
                .ToArray();

            await GenerateTemplatedEntryPoints(
                fileInfos.Where(i => !string.IsNullOrEmpty(i.ExecutionTemplatePath)).ToArray(),
                _projectModel.ReferencedAssemblies);

            foreach (var fileInfo in fileInfos)
            {
                // Each entry point's UniqueId is the test case id; the file path reflects any
                // rename done by the merge step.
                _project.EntryPoints.Add(new EntryPoint { FilePath = fileInfo.FileName, UniqueId = fileInfo.TestCaseId, });
            }

            await _argumentsUpdater.UpdateEntryPointsArguments(_project);
        }

        // Internal modifier is meant for testing purposes
        internal IEnumerable<ExecutionTemplateMergeRequest> GenerateMergeRequests(TestCaseFileInfo[] testCaseFileInfos, string outputDirectory)
        {
            // For a test case "Tests/Login.cs", WorkflowPath is the project directory plus
            // "Tests/Login.cs" and OutputPath is outputDirectory plus "Tests/Login.xaml", since
            // merged output is always XAML. A null template type or isolation flag becomes its
            // default value.
            return testCaseFileInfos.Select(i =>
                {
                    var outputPath = i.FileName;

                    if (outputPath.HasCSharpExtension())
                    {
                        outputPath = outputPath.RemoveExtension(".cs").AddExtension(".xaml");
                    }

                    return new ExecutionTemplateMergeRequest
                    {
                        TemplatePath = _fileSystem.GetExecutionTemplatePath(i.ExecutionTemplatePath, i.ExecutionTemplateType, _projectModel),
                        Type = i.ExecutionTemplateType ?? default,
                        WorkflowPath = _fileSystem.Path.Combine(_project.ProjectDirectory, i.FileName),
                        OutputPath = _fileSystem.Path.Combine(outputDirectory, outputPath),
                        InvokeIsolated = i.ExecutionTemplateInvokeIsolated ?? default,
                    };
                })
                .ToList();
        }

        /// <summary>
        /// Merges templated test cases into workflows under ".generated" and repoints each one's
        /// FileName to its output. The map is keyed by absolute workflow path, so ToDictionary
        /// throws if two test cases share a file name. The preprocessor runs only when there is at
        /// least one request.
        /// </summary>
        private async Task GenerateTemplatedEntryPoints(TestCaseFileInfo[] testCaseFileInfos, IEnumerable<string> dependencies)
        {
            var preprocessorOutputDirectory = _fileSystem.Path.Combine(_project.ProjectDirectory, ".generated");
            var testCaseFileInfosByFileNameMap = testCaseFileInfos.ToDictionary(i => _fileSystem.Path.Combine(_project.ProjectDirectory, i.FileName));

            var mergeRequests = GenerateMergeRequests(testCaseFileInfos, preprocessorOutputDirectory);

            // Removes only top-level .xaml files left by an earlier run, so subfolders such as
            // .setup are left untouched.
            RemoveGeneratedWorkflows(preprocessorOutputDirectory);

            // Outputs are queued before the preprocessor runs, so they are already listed for
            // cleanup if it fails partway.
            mergeRequests.ForEach(r => _temporaryFilesToRemove.Add(r.OutputPath));

            if (mergeRequests.Any())
            {
                var codeGenReqs = new List<CodeGenerationRequest>(Enumerable.Empty<CodeGenerationRequest>());
                var hasCsTestCases = testCaseFileInfos.Any(s => s.FileName.HasCSharpExtension());
                var codedWorkflowServicesPath = _codedWorkflowDirectoryProviderService.GetCodedWorkflowServicesPath(_project.ProjectDirectory);
                var codedWorkflowObjectsPath = _codedWorkflowDirectoryProviderService.GetCodedWorkflowObjectsPath(_project.ProjectDirectory);
                var isConnectionsFlagEnabled = _profile.GetFlag("EnableConnectionsForCodedWorkflows");
                // Coded (.cs) test cases also need the design-time build assembly, when its path
                // is known, plus the coded workflow wrappers and object repository sources.
                if (hasCsTestCases)
                {
                    var designTimeBuildPath = _codedWorkflowDirectoryProviderService.GetDesignTimeBuildAssemblyInfo(_project.ProjectDirectory).Item1;
                    if (!string.IsNullOrEmpty(designTimeBuildPath))
                    {
                        dependencies = dependencies.Concat(new[] { designTimeBuildPath });
                    }
                    AddCodedWorkflowGenerationRequest(codeGenReqs, codedWorkflowServicesPath, isConnectionsFlagEnabled);
                    AddObjectRepositoryGenerationRequest(codeGenReqs, codedWorkflowObjectsPath);
                }

                // Receives the dependencies with the design-time assembly appended, if one was
                // added above.
                await _projectPreprocessorService.RunAsync(mergeRequests, codeGenReqs, _project, dependencies, _loadingFormService, _userMessageService);
            }

            mergeRequests.ForEach(r =>
            {
                // The lookup always succeeds, because WorkflowPath was built with the same
                // project-directory Combine as the dictionary keys.
                testCaseFileInfosByFileNameMap[r.WorkflowPath].FileName =
                    r.OutputPath.MakeRelative(_project.ProjectDirectory, false).EnforcePrimaryDirectorySeparator();
            });
        }

        /// <summary>
        /// Requests object repository generation only when the file is absent; an existing file is
        /// reused as is.
        /// </summary>
        private void AddObjectRepositoryGenerationRequest(List<CodeGenerationRequest> codeGenReqs, string objectsPath)
        {
            if (!_fileSystem.File.Exists(objectsPath))
            {
                codeGenReqs.Add(new CodeGenerationRequest
                {
                    Type = UiPath.Studio.CodedWorkflow.Shared.Enums.CodeGenerationType.ObjectRepository,
                    OutputPath = objectsPath,
                    ProjectDirectory = _project.ProjectDirectory,
                });
            }
        }

        /// <summary>
        /// Requests wrapper generation only when the file is absent, passing the connections flag
        /// as the string "True" or "False".
        /// </summary>
        private void AddCodedWorkflowGenerationRequest(List<CodeGenerationRequest> codeGenReqs, string codedServicesPath, bool isConnectionsFlagEnabled)
        {
            if (!_fileSystem.File.Exists(codedServicesPath))
            {
                codeGenReqs.Add(new CodeGenerationRequest
                {
                    Type = UiPath.Studio.CodedWorkflow.Shared.Enums.CodeGenerationType.CodedWorkflowWrappers,
                    OutputPath = codedServicesPath,
                    ProjectDirectory = _project.ProjectDirectory,
                    Options = new Dictionary<string, string>
                    {
                        { "IsConnectionsFlagEnabled", isConnectionsFlagEnabled ? true.ToString() : false.ToString() }
                    }
                });
            }
        }

        /// <summary>
        /// Creates the output folder when it is absent so the preprocessor has a target; otherwise
        /// it clears the stale top-level workflows from a previous publish.
        /// </summary>
        private void RemoveGeneratedWorkflows(string preprocessorOutputDirectory)
        {
            if (!_fileSystem.Directory.Exists(preprocessorOutputDirectory))
            {
                _fileSystem.Directory.CreateDirectory(preprocessorOutputDirectory);
                return;
            }

            var generatedWorkflows = _fileSystem.Directory.EnumerateFiles(
                preprocessorOutputDirectory,
                "*.xaml");

            foreach (var workflow in generatedWorkflows)
            {
                _fileSystem.File.Delete(workflow);
            }
        }

        /// <summary>
        /// Recursive delete of the project's .generated folder, which holds setup workflows, merged
        /// workflows and source-code variations.
        /// </summary>
        private void RemoveGenaratedFolder()
        {
            _fileSystem.Directory.Delete(_fileSystem.Path.Combine(_project.ProjectDirectory, ".generated"), true);
        }
    }
}
