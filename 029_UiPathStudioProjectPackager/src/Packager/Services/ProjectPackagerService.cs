/*
 * Packs a UiPath Studio project into NuGet packages and restores project dependencies into a
 * folder. External packing reads project.json, restores dependencies, settles the package version
 * and publish settings, and runs the publish helper's pre-pack step. It then builds the package,
 * signs it, and undoes pre-pack work and temporary compile output in finally blocks. The shared
 * build path can sign library DLLs into a temporary folder before the build. In split-output mode
 * it emits a runtime package alongside the design package. On failure the project's saved version
 * is written back to the version it had before packing.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Abstractions;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using UiPath.AssemblySigning;
using UiPath.NuGet;
using UiPath.NuGet.Signing;
using UiPath.Packaging;
using UiPath.Packaging.E2ETracing;
using UiPath.Project;
using UiPath.Project.ProjectData;
using UiPath.Signing.Contracts;
using UiPath.Studio.App.FileSystem;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Interfaces;
using UiPath.Studio.Contracts.Logs;
using UiPath.Studio.Contracts.Packaging;
using UiPath.Studio.Contracts.Profile;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.Contracts.Publish;
using UiPath.Studio.ProjectPackager.Publish.Models;
using UiPath.Studio.ProjectCompiler.Interfaces;
using UiPath.Studio.ProjectPackager.LocalizationResources;
using UiPath.Studio.ProjectPackager.Packager.Models;
using UiPath.Studio.ProjectPackager.Publish.Services;
using UiPath.Studio.SourceControl.Contracts.Services;
using UiPath.Studio.Workflow.Shared;
using UiPath.Studio.Workflow.Shared.Extensions;
using UiPath.Studio.Workflow.Shared.Interfaces;
using UiPath.Studio.Workflow.Shared.Logging;
using UiPath.Studio.Workflow.Shared.Project;
using UiPath.Studio.Workflow.Shared.Project.Interfaces;
using UiPath.Studio.Workflow.Shared.Project.ProjectTypes;
using UiPath.Studio.Workflow.Shared.Utilities;
using UiPath.WorkflowCompiler.Core.Services;
using FileSystemExtensions = UiPath.Studio.Shared.FileSystemExtensions;
using UiPathUtils = UiPath.NuGet.UiPathUtils;

namespace UiPath.Studio.ProjectPackager.Packager.Services;

/// <summary>
/// Implements both the Studio and the general packager interfaces with one set of collaborators;
/// apart from NuGet settings it keeps no per-call state, but packing changes the process working
/// directory and can rewrite project.json.
/// </summary>
public sealed class ProjectPackagerService : IStudioProjectPackagerService, IProjectPackagerService
{
    private readonly IFileSystem _fileSystem;
    private readonly IProjectPackageManager _projectPackageManager;
    private readonly IProjectCompilerService _compiler;
    private readonly IPublishServiceFactory _publishServiceFactory;
    private readonly IOutputLoggerService _outputLoggerService;
    /// <summary>
    /// Turns an opened project into the detached model that the pre-pack and post-pack helper steps
    /// work on.
    /// </summary>
    private readonly Func<IWorkflowProject, DetachedProjectModel> _detachedProjectModelFactory;
    private readonly IWorkflowProjectRepository _workflowProjectRepository;
    private readonly IUserMessageService _userMessageService;
    private readonly IRuntimeDependencyService _runtimeDependencyService;
    /// <summary>
    /// Optional; every use goes through null-conditionals, so a missing service leaves repository
    /// fields empty.
    /// </summary>
    private readonly ISourceControlInfoService _sourceControlInfoService;
    private readonly IProfile _profile;
    /// <summary>
    /// Optional; when absent, SetRequestVersioningReference is still allowed to run, because the
    /// governance check falls back to true.
    /// </summary>
    private readonly ISourceControlGovernanceService _sourceControlGovernanceService;
    private readonly IProjectRestoreService _projectRestoreService;
    private readonly IProjectDependenciesProvider _projectDependenciesProvider;
    private readonly IPackageManager _packageManager;
    private readonly IRobotRuntimeService _robotRuntimeService;
    private readonly IAssemblySigningProvider _assemblySigningProvider;

    /// <summary>
    /// Stores the collaborators only; the serviceLocator argument is not kept, and the last four
    /// arguments default to null.
    /// </summary>
    public ProjectPackagerService(IProjectPackageManager projectPackageManager,
        IProjectCompilerService compiler,
        IFileSystem fileSystem,
        IWorkflowProjectRepository workflowProjectRepository,
        IPublishServiceFactory publishServiceFactory,
        IOutputLoggerService outputLoggerService,
        IUserMessageService userMessageService,
        IRuntimeDependencyService runtimeDependencyService,
        IProfile profile,
        IProjectDependenciesProvider projectDependenciesProvider,
        IPackageManager packageManager,
        IServiceLocator serviceLocator,
        IRobotRuntimeService robotRuntimeService,
        IAssemblySigningProvider assemblySigningProvider,
        ISourceControlGovernanceService sourceControlGovernanceService = null,
        ISourceControlInfoService sourceControlInfoService = null,
        Func<IWorkflowProject, DetachedProjectModel> detachedProjectModelFactory = null,
        IProjectRestoreService projectRestoreService = null)
    {
        _projectPackageManager = projectPackageManager;
        _compiler = compiler;
        _publishServiceFactory = publishServiceFactory;
        _outputLoggerService = outputLoggerService;
        _detachedProjectModelFactory = detachedProjectModelFactory;
        _fileSystem = fileSystem;
        _workflowProjectRepository = workflowProjectRepository;
        _userMessageService = userMessageService;
        _runtimeDependencyService = runtimeDependencyService;
        _sourceControlInfoService = sourceControlInfoService;
        _profile = profile;
        _sourceControlGovernanceService = sourceControlGovernanceService;
        _projectRestoreService = projectRestoreService;
        _projectDependenciesProvider = projectDependenciesProvider;
        _packageManager = packageManager;
        _robotRuntimeService = robotRuntimeService;
            _assemblySigningProvider = assemblySigningProvider;
    }

    /// <summary>
    /// Opens project.json in restoreCommand.ProjectPath and installs its dependencies into a fresh
    /// temp folder. On success it flattens every resulting .nupkg into restoreCommand.Destination.
    /// The result tells whether the install succeeded.
    /// </summary>
    public async Task<bool> RestoreProject(RestoreCommandArgs restoreCommand, CancellationToken ct)
    {
        var projectFilePath = _fileSystem.Path.Combine(restoreCommand.ProjectPath, "project.json");
        var project = _workflowProjectRepository.OpenProjectFromPath(projectFilePath);
        // Each restore gets its own GUID-named folder, so concurrent restores do not share
        // download output.
        var tempPath = GetRandomTempFolder();

        var installPackageCommand = new UiPathUtils.ConfigurationInstallPackageCommand(
            project.TargetFramework,
            project.Name,
            _fileSystem.Path.Combine(restoreCommand.ProjectPath, project.Name),
            restoreCommand.RestoreContext.Sources,
            project.Dependencies,
            restoreCommand.RestoreContext.IncludeConfiguredSources,
            true)
        {
            CancellationToken = ct,
            DestinationFolder = tempPath,
            Logger = restoreCommand.Logger
        };

        try
        {
            var result = await _packageManager.InstallPackages(installPackageCommand);
            if (result.Success)
            {
                // Packages are moved only after a successful install, so a failed restore leaves
                // Destination untouched.
                MoveNugetPackagesToDestination(tempPath, restoreCommand.Destination);
            }

            return result.Success;
        }
        finally
        {
            // Runs on success, failure and exceptions alike, so the temp download folder never
            // outlives the call.
            FileSystemExtensions.TryDeleteFolder(_fileSystem, tempPath);
        }
    }

    /// <summary>
    /// Builds a new GUID-named path under the system temp folder without creating it; callers
    /// create it, for example by creating a subfolder inside it.
    /// </summary>
    private string GetRandomTempFolder() => _fileSystem.Path.Combine(_fileSystem.Path.GetTempPath(), Guid.NewGuid().ToString());

    /// <summary>
    /// Collects .nupkg files from every subfolder of fromDirectory and moves them flat into
    /// toDirectory. An existing file of the same name is deleted first, so when two found files
    /// share a name the later one wins.
    /// </summary>
    private void MoveNugetPackagesToDestination(string fromDirectory, string toDirectory)
    {
        // CreateDirectory does nothing when the folder exists, so repeated restores into the same
        // Destination are fine.
        _fileSystem.Directory.CreateDirectory(toDirectory);

        foreach (var file in _fileSystem.Directory.GetFiles(fromDirectory, "*.nupkg", System.IO.SearchOption.AllDirectories))
        {
            var destinationFilePath = _fileSystem.Path.Combine(toDirectory, _fileSystem.Path.GetFileName(file));
            // File.Move fails when the target exists, so a stale package of the same name is
            // removed first.
            if (_fileSystem.File.Exists(destinationFilePath))
            {
                _fileSystem.File.Delete(destinationFilePath);
            }

            _fileSystem.File.Move(file, destinationFilePath);
        }
    }

    /// <summary>
    /// Full pack from a project.json path. The flow is: read the project, restore, fix the version,
    /// update the settings, pre-pack (compile), then PackProjectInternal. Errors are shown to the
    /// user and returned in PackResult.Exception rather than thrown.
    /// </summary>
    public Task<PackResult> PackProjectExternal(string projectPath, UpdateProjectVersionEnum updateProjectVersion,
        PublishSettings publishSettings, IProgress<PackingProgress> progress = null, Action<LogEventArgs> logEvent = null,
        PackageRestoreContext packageRestoreContext = null, string destinationFolder = null,
        string orchestratorToken = null, CancellationToken cancellationToken = default
        )
    {
        return E2ETracing.Tracer.TraceActivity(async activity =>
        {
            // Declared outside the try so the finally block can tell how far the pipeline got
            // before cleaning up.
            WorkflowProject project = null;
            DetachedProjectModel detachedProject = null;
            IPackagerHelperService packagerHelper = null;
            try
            {
                // Relative paths are resolved against the current directory before that directory
                // is changed on the next line.
                projectPath = _fileSystem.Path.GetFullPath(projectPath);
                // Changes the process-wide working directory to the project folder; it affects
                // everything else running in the process and is not restored afterwards.
                _fileSystem.Directory.SetCurrentDirectory(_fileSystem.Path.GetDirectoryName(projectPath));

                if (logEvent != null)
                {
                    // The callback is registered only when the logger can redirect output; with
                    // any other logger, logEvent is ignored.
                    if (_outputLoggerService is IRedirectingOutputLoggerService loggerService)
                    {
                        loggerService.RegisterLogEventCallback(logEvent);
                    }
                }

                // Cancellation raised here, or at any later check, lands in the catch below and
                // comes back as a PackResult with an OperationCanceledException.
                cancellationToken.ThrowIfCancellationRequested();

                progress?.Report(new PackingProgress
                {
                    CurrentStep = StepProgressEnum.Started
                });

                project = ReadProject(projectPath);
                // An incompatible target framework ends the pack early with a result rather than
                // an exception; the finally block still runs, but PostPack is skipped because no
                // helper exists yet.
                if (!ProjectCompatibilityValidator.IsProjectOSCompatible(project?.TargetFramework, out var compatibilityException))
                {
                    return new PackResult { Exception = compatibilityException };
                }

                progress?.Report(new PackingProgress
                {
                    CurrentStep = StepProgressEnum.StartRestore
                });
                
                // NuGet's own tracing is suppressed inside this span, so only the restore activity
                // itself is recorded.
                var restoreResult = await E2ETracing.Tracer.TraceActivity("ProjectPackagerService.Restore", async d => 
                {
                    using var supressNuget = SuppressTracing.Suppress();

                    return await _projectRestoreService.Restore(project, packageRestoreContext, cancellationToken);
                });
                
                progress?.Report(new PackingProgress
                {
                    CurrentStep = StepProgressEnum.FinishRestore
                });

                // A failed restore only raises a warning listing the unresolved ids, space
                // separated; packing carries on with whatever packages were resolved.
                if (!restoreResult.Success)
                {
                    _userMessageService.ShowWarning(string.Format(strings.DependenciesRestoreFailed,
                        restoreResult.Unresolved != null ? string.Join(" ", restoreResult.Unresolved) : string.Empty));
                }

                // The standalone provider gets a lookup keyed by package id, ignoring case; when
                // ids repeat, for example "Foo" and "foo", the first restored entry wins.
                if (_projectDependenciesProvider is ProjectDependenciesProviderStandalone standaloneProvider)
                {
                    standaloneProvider.Packages = restoreResult.Packages
                        .GroupBy(p => p.Package.Id, StringComparer.OrdinalIgnoreCase)
                        .ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase);
                }

                // Captured before any version change, so PackProjectInternal can write it back on
                // failure or with PersistAndRestore.
                var oldProjectVersion = project.ProjectVersion;
                // An explicit new version is written to project.json right away. Otherwise the
                // settings adopt the project's current version, so later steps always see a
                // non-null NewVersion.
                if (publishSettings.NewVersion != null)
                {
                    SaveProjectVersion(project, publishSettings.NewVersion);
                }
                else
                {
                    publishSettings.NewVersion = project.ProjectVersion;
                }

                cancellationToken.ThrowIfCancellationRequested();

                progress?.Report(new PackingProgress()
                {
                    CurrentStep = StepProgressEnum.StartCompilation
                });

                // Must run before BuildForPack, which receives these settings with their final
                // output type and compilation flag.
                UpdatePublishSettings(publishSettings, project);
                Publish.Services.ProjectPackProcessor.UpdateRuntimeSettings(publishSettings, project, _robotRuntimeService);
                
                detachedProject = _detachedProjectModelFactory(project);
                packagerHelper = _publishServiceFactory.BuildForPack(publishSettings);
                (IWorkflowProject workflowProject, IPublishSettings updatedPublishSettings) = await PrePackAsync(packagerHelper, detachedProject, publishSettings, restoreResult);

                progress?.Report(new PackingProgress
                {
                    CurrentStep = StepProgressEnum.FinishedCompilation
                });

                cancellationToken.ThrowIfCancellationRequested();
                
                // oldProjectVersion is the version before this call, not
                // publishSettings.NewVersion, so a rollback restores what was on disk.
                return await PackProjectInternal(workflowProject, updateProjectVersion, updatedPublishSettings, progress, destinationFolder, oldProjectVersion, cancellationToken);
            }
            catch (Exception e)
            {
                // Every failure, cancellation included, is both shown as an error and returned;
                // the caller gets no exception from this method.
                _userMessageService.ShowError(exception: e);
                return new PackResult { Exception = e };
            }
            finally
            {
                // Post-pack runs only when the helper and the detached model both exist, meaning
                // pre-pack setup was reached, and it runs even if packing failed after that.
                if (packagerHelper != null && detachedProject != null)
                {
                    await PostPack(packagerHelper, detachedProject);
                }

                // Removes temporary compile output for the project, passing 0 as the final
                // argument.
                if (project != null && !string.IsNullOrEmpty(project.PackageTempCompileDirectory))
                {
                    ((IProjectCompilerCleanUpService)_compiler)?.CleanUp(project.Name, project.PackageTempCompileDirectory, 0);
                }
            }
        });
    }

    /// <summary>
    /// Packs a project that is already open, skipping restore and pre-pack;
    /// publishSettings.CurrentVersion is the version restored on failure or with PersistAndRestore.
    /// </summary>
    public Task<PackResult> PackProject(IWorkflowProject workflowProject, UpdateProjectVersionEnum updateProjectVersion,
        PublishSettings publishSettings, IProgress<PackingProgress> progress = null, string destinationFolder = null,
        CancellationToken cancellationToken = default)
    {
        return PackProjectInternal(workflowProject, updateProjectVersion, publishSettings,
            progress, destinationFolder, publishSettings.CurrentVersion, cancellationToken);
    }
    
    /// <summary>
    /// Shared build stage. It decides between the library and plain build, signs DLLs, builds the
    /// nupkg, signs it, then handles the version. Any exception first writes originalVersion back
    /// to project.json and is then rethrown.
    /// </summary>
    private Task<PackResult> PackProjectInternal(IWorkflowProject workflowProject, UpdateProjectVersionEnum updateProjectVersion,
        IPublishSettings publishSettings, IProgress<PackingProgress> progress, string destinationFolder, ProjectVersion originalVersion = null, CancellationToken cancellationToken = default)
    {
        return E2ETracing.Tracer.TraceActivity(async activity =>
        {
            try
            {
                progress?.Report(new PackingProgress
                {
                    CurrentStep = StepProgressEnum.StartBuild
                });
                
                // The library two-package build is chosen only when split output is requested and
                // a *.ViewModels.dll exists. Split output without that DLL instead folds the
                // runtime groups into the design groups.
                var isViewModelGenerated = publishSettings.SplitOutput && IsViewModelGenerated(workflowProject);
                if (!isViewModelGenerated && publishSettings.SplitOutput)
                {
                    // Must precede SignAssembliesAsync, since it rewrites the lib file groups that
                    // signing then redirects.
                    TryChangeDesignPackageFileGroup(publishSettings);
                }
                
                // Clears project-folder files whose names match the generated content folder's
                // root, before the package picks up files.
                CleanupRootContentFiles(workflowProject);

                // Sign assemblies before building the package so the zip always contains final bytes.
                var tempSignDir = await SignAssembliesAsync(publishSettings, progress, cancellationToken);
                try
                {
                    // When no destination is given, each build gets a fresh random temp folder.
                    var buildResult = await E2ETracing.Tracer.TraceActivity("ProjectPackagerService.Build", _ => 
                        isViewModelGenerated
                            ? BuildLibraryPackageAsync(workflowProject, destinationFolder ?? _fileSystem.CreateRandomTempFolder(), publishSettings)
                            : BuildPackageAsync(workflowProject, destinationFolder ?? _fileSystem.CreateRandomTempFolder(), publishSettings));

                    progress?.Report(new PackingProgress
                    {
                        CurrentStep = StepProgressEnum.FinishedBuild
                    });

                    cancellationToken.ThrowIfCancellationRequested();

                    // Copies the project's design-time output type into the result for callers.
                    buildResult.OutputType = workflowProject.DesignOptions.OutputType;

                    progress?.Report(new PackingProgress
                    {
                        CurrentStep = StepProgressEnum.StartSigning
                    });

                    // Sign the final nupkg.
                    await SignPackageAsync(publishSettings, buildResult.NuGetPackage, buildResult.NuGetFilePath);

                    progress?.Report(new PackingProgress
                    {
                        CurrentStep = StepProgressEnum.FinishedSigning
                    });

                    cancellationToken.ThrowIfCancellationRequested();

                    progress?.Report(new PackingProgress
                    {
                        CurrentStep = StepProgressEnum.Finished
                    });

                    // PersistAndRestore means the new version is used only for this package;
                    // project.json goes back to originalVersion afterwards.
                    if (updateProjectVersion == UpdateProjectVersionEnum.PersistAndRestore)
                    {
                        SaveProjectVersion(workflowProject, originalVersion);
                    }

                    return new PackResult
                    {
                        BuildPackageResult = buildResult,
                    };
                }
                finally
                {
                    // Signed DLL copies are deleted whether the build succeeded or not; null means
                    // no signing happened.
                    if (tempSignDir != null)
                    {
                        FileSystemExtensions.TryDeleteFolder(_fileSystem, tempSignDir);
                    }
                }
            }
            catch (Exception)
            {
                // Rolls project.json back to the pre-pack version for any failure, then rethrows
                // so the outer caller sees the exception.
                SaveProjectVersion(workflowProject, originalVersion);
                throw;
            }
        });
    }

    /// <summary>
    /// Signs the library assemblies referenced in the publish settings before the nupkg is built,
    /// so the package zip always contains final signed bytes.
    /// </summary>
    private async Task<string> SignAssembliesAsync(IPublishSettings publishSettings, IProgress<PackingProgress> progress, CancellationToken cancellationToken)
    {
        return await E2ETracing.Tracer.TraceActivity(async activity =>
        {
            if (!publishSettings.SignAssemblies)
                return null;

            // A null CertificateInfo and a missing certificate are treated the same and stop the
            // pack with a recoverable error.
            if (publishSettings.CertificateInfo?.HasCertificate != true)
            {
                throw new RecoverableException(ExceptionMessages.SignAssemblies_NoCertificate);
            }

            if (!_assemblySigningProvider.IsAvailable)
            {
                throw new RecoverableException(ExceptionMessages.SignAssemblies_NoSignTool);
            }

            if (publishSettings is not ProjectPublishSettings projectPublishSettings)
                return null;

            _outputLoggerService.Log(new LogEventArgs(strings.ProjectPackagerService_SignAssemblies_Log, UiPath.Models.LogLevel.Info)
                .WithSource(LogEventSource.UiPathPackager));

            progress?.Report(new PackingProgress
            {
                CurrentStep = StepProgressEnum.StartSigningAssemblies
            });

            // Unique temp dir per pack invocation.
            var tempSignDir = GetRandomTempFolder();
            // Design and runtime copies go into separate subfolders, so DLLs with the same name
            // from the two group lists do not overwrite each other.
            var tempDesignDir = _fileSystem.Path.Combine(tempSignDir, "design");
            _fileSystem.Directory.CreateDirectory(tempDesignDir);

            // Replaces the settings' file groups, so the later build reads the signed copies
            // instead of the originals.
            projectPublishSettings.NugetFileGroups = await SignAndRedirectLibGroupsAsync(
                projectPublishSettings.NugetFileGroups, tempDesignDir, publishSettings.CertificateInfo, cancellationToken);
            
            // The runtime list is signed only when it has entries; a null or empty list is left as
            // is.
            if (projectPublishSettings.NugetFileGroupsRuntime?.Count > 0)
            {
                var tempRuntimeDir = _fileSystem.Path.Combine(tempSignDir, "runtime");
                _fileSystem.Directory.CreateDirectory(tempRuntimeDir);
                projectPublishSettings.NugetFileGroupsRuntime = await SignAndRedirectLibGroupsAsync(
                    projectPublishSettings.NugetFileGroupsRuntime, tempRuntimeDir, publishSettings.CertificateInfo, cancellationToken);
            }

            progress?.Report(new PackingProgress
            {
                CurrentStep = StepProgressEnum.FinishedSigningAssemblies
            });

            return tempSignDir;
        });
    }

    /// <summary>
    /// Signs the DLLs matched by the lib groups and returns a new group list in which those groups
    /// point at the signed copies. The input is returned unchanged when no lib DLL group or no
    /// matching file exists.
    /// </summary>
    private async Task<List<NugetFileGroup>> SignAndRedirectLibGroupsAsync(
        List<NugetFileGroup> groups, string tempDir, CertificateInfo certInfo, CancellationToken ct)
    {
        // A lib group is one whose destination starts with "lib" and whose source ends with
        // ".dll", ignoring case; the same test is used again when rebuilding the list below.
        var libGroups = groups.Where(g =>
            g.Destination.StartsWith("lib", StringComparison.OrdinalIgnoreCase) &&
            g.Source.EndsWith(".dll", StringComparison.OrdinalIgnoreCase)).ToList();

        if (libGroups.Count == 0)
            return groups;

        // Collect unique source DLLs across all lib groups.
        var realDlls = libGroups
            .SelectMany(g => _fileSystem.Directory.GetFiles(
                g.BasePath, g.Source, System.IO.SearchOption.TopDirectoryOnly))
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToArray();

        if (realDlls.Length == 0)
            return groups;

        // Copy to temp dir — the copies are what we sign; the source DLLs are never touched.
        foreach (var realDll in realDlls)
            _fileSystem.File.Copy(realDll, _fileSystem.Path.Combine(tempDir, _fileSystem.Path.GetFileName(realDll)), overwrite: true);

        // Built from the same file names as the copies, so the signer receives exactly the temp
        // paths just written.
        var dllsToSign = realDlls
            .Select(dll => _fileSystem.Path.Combine(tempDir, _fileSystem.Path.GetFileName(dll)))
            .ToArray();
        
        try
        {
            await _assemblySigningProvider.SignAsync(dllsToSign, certInfo, ct);
        }
        catch (Exception e) when (e is not OperationCanceledException)
        {
            throw new RecoverableException(
                string.Format(ExceptionMessages.UnableToSignAssemblies, e.Message), null, e);
        }

        // Return groups where lib entries point to temp dir so the zip builder packs the signed copies.
        return groups.Select(g =>
            g.Destination.StartsWith("lib", StringComparison.OrdinalIgnoreCase) &&
            g.Source.EndsWith(".dll", StringComparison.OrdinalIgnoreCase)
                ? new NugetFileGroup(tempDir, g.Source, g.Destination, g.Exclude)
                : g)
            .ToList();
    }

    /// <summary>
    /// For every file at the top level of the generated content folder, it deletes the file of the
    /// same name from the project folder root, if one is there. Nothing happens when the generated
    /// folder is unset or missing.
    /// </summary>
    private void CleanupRootContentFiles(IWorkflowProject project)
    {
        if (project?.GeneratedContentDirectory == null || !_fileSystem.Directory.Exists(project.GeneratedContentDirectory))
        {
            return;
        }

        var rootFiles = System.IO.Directory.GetFiles(project.GeneratedContentDirectory, "*", System.IO.SearchOption.TopDirectoryOnly)
            .Select(f => _fileSystem.Path.GetFileName(f));

        foreach (var rootFile in rootFiles)
        {
            // Deletion is best-effort through TryDeleteFile, so missing or locked files do not
            // stop packing.
            FileSystemExtensions.TryDeleteFile(_fileSystem, _fileSystem.Path.Combine(project.ProjectDirectory, rootFile));
        }
    }

    /// <summary>
    /// Used for split output without a ViewModels DLL. It merges the runtime groups into the design
    /// groups, then collapses the lib groups into one "*.dll" group. It works only on
    /// ProjectPublishSettings.
    /// </summary>
    private static void TryChangeDesignPackageFileGroup(IPublishSettings publishSettings)
    {
        if (publishSettings is not ProjectPublishSettings projectPublishSettings)
        {
            return;
        }
        
        foreach (var runtimeGroup in projectPublishSettings.NugetFileGroupsRuntime)
        {
            // Runtime groups are added only when no design group has the same destination; the
            // comparison is exact and case-sensitive.
            if (!projectPublishSettings.NugetFileGroups.Any(g => g.Destination.Equals(runtimeGroup.Destination)))
            {
                projectPublishSettings.NugetFileGroups.Add(runtimeGroup);
            }
        }
        
        // Find the group that contains DLL files, if applicable
        var fileGroupsThatContainDlls = projectPublishSettings.NugetFileGroups
            .Where(g => g.Destination.StartsWith("lib", StringComparison.InvariantCultureIgnoreCase));
        // First throws when no lib destination exists, so a lib group is required at this point.
        var fileGroupThatContainsDlls = fileGroupsThatContainDlls.First();

        // Replace specific DLLs with a wildcard for simplicity
        var newFileGroups = new List<NugetFileGroup>
        {
            new(fileGroupThatContainsDlls.BasePath, "*.dll",
                fileGroupThatContainsDlls.Destination, fileGroupThatContainsDlls.Exclude)
        };
        
        // Example: lib groups "A.dll" and "A.xml" under "lib/net6.0" become one "*.dll" group
        // built from the first lib group's base path, destination and exclude. The next line adds
        // "A.xml" back.
        projectPublishSettings.NugetFileGroups = projectPublishSettings.NugetFileGroups.Except(fileGroupsThatContainDlls).Concat(newFileGroups).ToList();
        // XML doc files cannot be covered by the "*.dll" wildcard, so lib groups whose source
        // contains "xml" are re-added unchanged.
        projectPublishSettings.NugetFileGroups.AddRange(fileGroupsThatContainDlls.Where(g => g.Source.Contains("xml")));
    }

    private bool IsViewModelGenerated(IWorkflowProject workflowProject)
    {
        // Looks in the temporary compile folder when one is set, otherwise in the project folder,
        // top level only.
        var tempDirectory = workflowProject.PackageTempCompileDirectory ?? workflowProject.ProjectDirectory;

        return _fileSystem.Directory.GetFiles(tempDirectory, "*.ViewModels.dll").Any();
    }

    /// <summary>
    /// Fixes the output type first, then sets the compilation flag from the project's target
    /// framework.
    /// </summary>
    private static void UpdatePublishSettings(PublishSettings publishSettings, IWorkflowProject project)
    {
        UpdatePublishSettingsPublishOutputType(publishSettings, project);
        publishSettings.SetIsCompilationRequired(project.TargetFramework);
    }

    /// <summary>
    /// Checks that the requested output type fits the project's output type. LegacyProcess accepts
    /// Process or ProcessWithCustomActivities, Process accepts the two ProfileProject kinds, and
    /// Library accepts Library. None is replaced with the project's mapped type; any other pairing
    /// throws ArgumentException. Project output types not listed are left unchecked.
    /// </summary>
    private static void UpdatePublishSettingsPublishOutputType(PublishSettings publishSettings,
        IWorkflowProject project)
    {
        var projectOutputType = project.DesignOptions.OutputType;
        switch (projectOutputType)
        {
            case OutputType.LegacyProcess:
                switch (publishSettings.PublishOutputType)
                {
                    // happy cases
                    case PublishOutputType.Process:
                    case PublishOutputType.ProcessWithCustomActivities:
                        break;
                    // project process && no local deps => update with pkg output
                    case PublishOutputType.None:
                        publishSettings.PublishOutputType = projectOutputType.ToPublishOutputType();
                        break;
                    default:
                        throw new ArgumentException(nameof(publishSettings));
                }
                break;
            case OutputType.Process:
                switch (publishSettings.PublishOutputType)
                {
                    // happy cases
                    case PublishOutputType.ProcessProfileProject:
                    case PublishOutputType.ProcessWithCustomActivitiesProfileProject:
                        break;
                    // project process && no local deps => update with pkg output
                    case PublishOutputType.None:
                        publishSettings.PublishOutputType = projectOutputType.ToPublishOutputType();
                        break;
                    default:
                        throw new ArgumentException(nameof(publishSettings));
                }
                break;
            case OutputType.Library:
                switch (publishSettings.PublishOutputType)
                {
                    // happy case
                    case PublishOutputType.Library:
                        break;
                    case PublishOutputType.None:
                        publishSettings.PublishOutputType = projectOutputType.ToPublishOutputType();
                        break;
                    default:
                        throw new ArgumentException(nameof(publishSettings));
                }
                break;
        }
    }

    /// <summary>
    /// Reads the file text and hands it to the repository together with the path; the false flag
    /// differs from the true used in GetProjectVersion.
    /// </summary>
    private WorkflowProject ReadProject(string path)
    {
        var projectFileText = _fileSystem.File.ReadAllText(path);
        return _workflowProjectRepository.OpenProjectFromText(projectFileText, path, false);
    }

    /// <summary>
    /// Runs on the thread pool. ProjectPublishSettings get a full request with file groups and
    /// repository metadata; any other settings use the simpler overload with name and release
    /// notes.
    /// </summary>
    private Task<BuildPackageResult> BuildPackageAsync(IWorkflowProject workflowProject, string destinationFolder,
        IPublishSettings publishSettings)
    {
        return Task.Run(async () =>
        {
            if (publishSettings is ProjectPublishSettings projectPublishSettings)
            {
                PackProjectRequest request = await CreatePackRequestAsync(workflowProject, destinationFolder, projectPublishSettings);
                return _projectPackageManager.BuildPackage(request);
            }

            return _projectPackageManager.BuildPackage(workflowProject, publishSettings.PackageName,
                destinationFolder, publishSettings.ReleaseNotes);
        });
    }

    /// <summary>
    /// Builds two packages into the same folder. The runtime package comes first, then the design
    /// package, which lists the runtime package as a dependency. Other settings types fall back to
    /// a single plain package that also passes the author.
    /// </summary>
    private Task<BuildPackageResult> BuildLibraryPackageAsync(IWorkflowProject workflowProject,
        string destinationFolder, IPublishSettings publishSettings)
    {
        return Task.Run(async () =>
        {
            if (publishSettings is ProjectPublishSettings projectPublishSettings)
            {

                var packRequest = CreateRuntimePackRequest(workflowProject, destinationFolder,
                    projectPublishSettings);

                var runtimePackageResult = _projectPackageManager.BuildPackage(packRequest);
                
                var request = await CreatePackRequestAsync(workflowProject, destinationFolder, projectPublishSettings);
                // Distinct keeps the runtime package from being listed twice if the settings
                // already named it.
                request.PackageDependencies = request.PackageDependencies.Concat(new[] { runtimePackageResult.NuGetPackage }).Distinct();
                
                // The runtime dependency file is written into the project folder before the design
                // package is built, recording the package name and the runtime package's id and
                // version.
                _runtimeDependencyService.CreateDependencyFile(new CreateRuntimeFileArgs(request.PackageName, runtimePackageResult.NuGetPackage.Version.ToString(), runtimePackageResult.NuGetPackage.Id, runtimePackageResult.NuGetPackage.Version.ToString(), request.Project.ProjectDirectory));

                var result = _projectPackageManager.BuildPackage(request);
                // The result reports both packages, so callers can publish the runtime package
                // alongside the design one.
                result.RuntimePackage = runtimePackageResult.NuGetPackage;
                result.RuntimePackageFilePath = runtimePackageResult.NuGetFilePath;
                
                return result;
            }

            return _projectPackageManager.BuildPackage(workflowProject, publishSettings.PackageName,
                destinationFolder, publishSettings.ReleaseNotes, publishSettings.Author);
        });
    }

    /// <summary>
    /// Builds the design-package request from the settings, using the project name when PackageName
    /// is null.
    /// </summary>
    internal async Task<PackProjectRequest> CreatePackRequestAsync(IWorkflowProject workflowProject,
        string destinationFolder, ProjectPublishSettings projectPublishSettings)
    {
        PackProjectRequest request = new(workflowProject, projectPublishSettings.NugetFileGroups,
            projectPublishSettings.Tags, projectPublishSettings.PackageDescription, destinationFolder,
            projectPublishSettings.ReleaseNotes,
            projectPublishSettings.PackageName ?? workflowProject.Name, projectPublishSettings.Author,
            projectPublishSettings.RepositoryType, projectPublishSettings.RepositoryUrl,
            projectPublishSettings.RepositoryBranch, projectPublishSettings.RepositoryCommit,
            projectPublishSettings.ProjectUrl);

        // Repository metadata is filled in only when the profile flag is on and governance allows
        // it; with no governance service, or no value from it, it is allowed.
        if (_profile.GetFlag("EnablePackageVersioningReference") &&
            (_sourceControlGovernanceService?.PublishSourceControlInfo?.Value ?? true))
        {
            await SetRequestVersioningReference(request, workflowProject);
        }
        
        // Dependencies and icon URL override the request only when set, while PackageTitle is
        // always copied, even when null.
        if (projectPublishSettings.PackageDependencies != null)
        {
            request.PackageDependencies = projectPublishSettings.PackageDependencies;
        }

        if (projectPublishSettings.PackageIconUrl != null)
        {
            request.PackageIconUrl = projectPublishSettings.PackageIconUrl;
        }
        
        request.PackageTitle = projectPublishSettings.PackageTitle;

        return request;
    }

    /// <summary>
    /// Fills only the repository fields the settings left empty, asking the source control service
    /// fresh for each one. Without a service, or without current info, the type, URL, branch and
    /// commit become empty strings.
    /// </summary>
    private async Task SetRequestVersioningReference(PackProjectRequest request, IWorkflowProject workflowProject)
    {
        if (string.IsNullOrEmpty(request.RepositoryType))
        {
            request.RepositoryType = _sourceControlInfoService?.GetCurrentProjectSourceControlInfo()?.Id ?? string.Empty;
        }

        if (string.IsNullOrEmpty(request.RepositoryUrl))
        {
            // The project's file path is what the remote URL lookup receives, despite the
            // variable's name.
            var projectContainingFolderPath = workflowProject.FilePath;
            request.RepositoryUrl =
                await (_sourceControlInfoService?.GetCurrentProjectSourceControlInfo()?.GetRemoteUrlForFile(
                    projectContainingFolderPath) ?? Task.FromResult(string.Empty));
        }

        if (string.IsNullOrEmpty(request.RepositoryBranch))
        {
            request.RepositoryBranch =
                await (_sourceControlInfoService?.GetCurrentProjectSourceControlInfo()?.GetCurrentBranch()
                       ?? Task.FromResult(string.Empty));
        }

        if (string.IsNullOrEmpty(request.RepositoryCommit))
        {
            request.RepositoryCommit =
                await (_sourceControlInfoService?.GetCurrentProjectSourceControlInfo()?.GetCurrentCommit()
                       ?? Task.FromResult(string.Empty));
        }

        if (string.IsNullOrEmpty(request.ProjectUrl))
        {
            // ProjectUrl stays null when the project has no idea URL.
            request.ProjectUrl = workflowProject.AutomationHubIdeaUrl ?? null;
        }
    }

    /// <summary>
    /// Builds the runtime package request from the runtime file groups, with no tags and no release
    /// notes. The name gets a fixed suffix; for example "Invoices" becomes
    /// "Invoices.Library.Runtime".
    /// </summary>
    private PackProjectRequest CreateRuntimePackRequest(IWorkflowProject workflowProject,
        string destinationFolder, ProjectPublishSettings projectPublishSettings)
    {
        var request = new PackProjectRequest(workflowProject, projectPublishSettings.NugetFileGroupsRuntime,
            [], projectPublishSettings.PackageDescription,
            destinationFolder, null,
            (projectPublishSettings.PackageName ?? workflowProject.Name) + ".Library.Runtime",
            projectPublishSettings.Author);

        // Keeps only the settings packages that the project depends on directly, matching id and
        // version while ignoring case. Brackets are trimmed from the project version, so "[1.2.3]"
        // matches "1.2.3".
        var onlyPackagesFromSettings = projectPublishSettings.AllPackages.Where(p =>
            workflowProject.Dependencies.Any(d =>
                d.Id.Equals(p.Id, StringComparison.InvariantCultureIgnoreCase) &&
                d.Version.Trim('[', ']').Equals(p.Version, StringComparison.InvariantCultureIgnoreCase)));
        var depenendencies = _runtimeDependencyService.GetRuntimeDependencies(onlyPackagesFromSettings, projectPublishSettings.AllPackages);
        // Settings dependencies, when present, are unioned with the computed runtime dependencies
        // instead of replacing them.
        request.PackageDependencies = projectPublishSettings.PackageDependencies == null
            ? depenendencies
            : projectPublishSettings.PackageDependencies.Union(depenendencies);

        return request;
    }

    /// <summary>
    /// Writes project.json only when the version actually changes, so restoring an unchanged
    /// version costs no save.
    /// </summary>
    private void SaveProjectVersion(IWorkflowProject project, ProjectVersion version)
    {
        if (project.ProjectVersion.Equals(version))
        {
            return;
        }

        project.UpdateProjectVersion(version);
        _workflowProjectRepository.Save(project);
    }

    /// <summary>
    /// Gives the detached project the restored assemblies and the referenced packages with their
    /// transitive assemblies, then lets the helper run its pre-pack operations. The order matters,
    /// because the helper sees the references set here.
    /// </summary>
    private Task<(IWorkflowProject Project, IPublishSettings PublishSettings)> PrePackAsync(
        IPackagerHelperService packagerHelper, DetachedProjectModel workflowProject, IPublishSettings publishSettings, ProjectRestoreResult dependencies)
    {
        return E2ETracing.Tracer.TraceActivity(async _ =>
        {
            workflowProject.SetAdditionalReferencedAssemblies(dependencies.Assemblies);

            // ToList forces the parallel computation to finish before the references are set.
            var referencedPackages = GetPackagesWithDependencies(workflowProject.InternalProject.Dependencies, dependencies).ToList();

            workflowProject.InternalProject.SetReferencedPackages(referencedPackages);
            workflowProject.UpdateReferencePackages(dependencies.Packages);

            return await packagerHelper.PerformPrePackOperationsAsync(workflowProject, publishSettings);
        });
    }

    /// <summary>
    /// Counterpart of PrePackAsync; called from PackProjectExternal's finally block.
    /// </summary>
    private static async Task PostPack(IPackagerHelperService packagerHelper, IWorkflowProjectModel workflowProject)
    {
        await packagerHelper.PerformPostPackOperations(workflowProject);
    }

    /// <summary>
    /// Signs the built nupkg in place only when a certificate path is set; otherwise it does
    /// nothing. Signing failures are rethrown as PackageSigningException carrying the package id.
    /// </summary>
    private Task SignPackageAsync(IPublishSettings publishSettings, Package package, string filePath)
    {
        return E2ETracing.Tracer.TraceActivity(async activity =>
        {
            activity?.SetTag("CertificatePath", publishSettings.CertificateInfo.CertificatePath);

            if (!string.IsNullOrEmpty(publishSettings.CertificateInfo.CertificatePath))
            {
                try
                {
                    await SignPackageService.SignPackageAsync(publishSettings.CertificateInfo, filePath);
                }
                catch (SigningException e)
                {
                    throw new PackageSigningException(e.Message, e)
                    {
                        PackageId = package.Id
                    };
                }
            }
        });
    }

    /// <summary>
    /// Reads the version straight from the given project.json, using System.IO directly rather than
    /// the injected file system.
    /// </summary>
    public ProjectVersion GetProjectVersion(string projectPath)
    {
        var projectJson = System.IO.File.ReadAllText(projectPath);
        var project = _workflowProjectRepository.OpenProjectFromText(projectJson, projectPath, true);

        return project.ProjectVersion;
    }

    /// <summary>
    /// For each direct dependency it works out every assembly it brings, including those of all
    /// transitive dependencies, using the restore result. Work runs in parallel into a
    /// ConcurrentBag, so the output order is not the input order.
    /// </summary>
    private static ConcurrentBag<ProjectPackage> GetPackagesWithDependencies(IEnumerable<Package> dependencies, ProjectRestoreResult restoreResult)
    {
        var results = new ConcurrentBag<ProjectPackage>();
        Parallel.ForEach(dependencies, dependency =>
            {
                var packageDependency = restoreResult.TryGetExtendedPackage(dependency.Id);

                // When the restore has no dependency or assembly data for a package, it is
                // recorded with an empty assembly list rather than skipped.
                if (packageDependency.Dependencies is null || packageDependency.Assemblies is null)
                {
                    results.Add(new ProjectPackage(dependency.Id, dependency.Version, Array.Empty<string>()));
                    return;
                }

                // Dependencies without a version are ignored at every level.
                var validDependencies = packageDependency.Dependencies.Where(ed => ed.Version != null);

                // Direct dependencies plus every deeper level. For example, if A depends on B and
                // B on C, then for A this yields B, then C. When a package has no dependency data,
                // Take(0) supplies an empty sequence of the same type.
                var transitiveDependencies = validDependencies.Concat(GetNextLevel(validDependencies,
                    d => restoreResult.TryGetExtendedPackage(d.Id).Dependencies?.Where(ed => ed.Version != null) ?? validDependencies.Take(0)));

                var transitiveAssemblies = transitiveDependencies.SelectMany(d =>
                    restoreResult.TryGetExtendedPackage(d.Id).Assemblies ?? Enumerable.Empty<string>());

                // The package's own assemblies come first, then transitive ones; Distinct removes
                // repeats, such as an assembly shipped by two dependencies.
                results.Add(new ProjectPackage(dependency.Id, dependency.Version, packageDependency.Assemblies.Concat(transitiveAssemblies).Distinct().ToArray()));
            }
        );

        return results;
    }

    /// <summary>
    /// Returns all levels below source, not source itself. Each level applies selector to the level
    /// above, and recursion stops at the first empty level. For example, source [A] with A to B, B
    /// to C and C to nothing yields B, C.
    /// </summary>
    internal static IEnumerable<T> GetNextLevel<T>(IEnumerable<T> source, Func<T, IEnumerable<T>> selector)
    {
        // A null source is treated as empty.
        var @this = source?.SelectMany(selector) ?? Array.Empty<T>();

        // Each level is lazy and is enumerated once by Any here and again when the caller consumes
        // it, so selector runs more than once per item.
        if (!@this.Any())
        {
            return @this;
        }
        return @this.Concat(GetNextLevel(@this, selector));
    }
}
