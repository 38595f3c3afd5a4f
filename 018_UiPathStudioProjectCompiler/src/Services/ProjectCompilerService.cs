/*
 * Compiles a workflow project by writing compiler options to a temporary JSON file and running the
 * external UiPath.ActivityCompiler.CommandLine process, while a loading form shows progress and
 * allows cancellation. CompileAsync first enriches C# sources with generated entry point files
 * when coded workflows are present. It then lets the split-compilation cache trim or skip the
 * work, and finally calls CompileInternalAsync, which builds arguments through GetArguments and
 * awaits the process. TryCalculateCompilationDependencies separately expands a set of workflows
 * into everything they transitively reference. When a profile flag allows it, a second compile
 * with compiler V3 runs on a temporary copy of the project, and its results go only to telemetry.
 */
using System.Diagnostics;
using System.IO;
using System.IO.Abstractions;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.Text;
using NuGet.Versioning;
using TelemetryClient.Contracts;
using TelemetryClient.Contracts.Model;
using UiPath.Activities.Contracts;
using UiPath.Constants;
using UiPath.Models;
using UiPath.NuGet;
using UiPath.Packaging.E2ETracing;
using UiPath.Project;
using UiPath.Project.Interfaces;
using UiPath.Project.ProjectData;
using UiPath.Shared;
using UiPath.Shared.Extensions;
using UiPath.Shared.Threading;
using UiPath.Studio.Analytics.Contracts;
using UiPath.Studio.Analytics.Helpers;
using UiPath.Studio.Analytics.Operations;
using UiPath.Studio.App.FileSystem;
using UiPath.Studio.App.Project;
using UiPath.Studio.CodedWorkflow.Shared.Extensions;
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;
using UiPath.Studio.CodedWorkflow.Shared.Models;
using UiPath.Studio.CodedWorkflow.Shared.Utils;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Interfaces;
using UiPath.Studio.Contracts.Logs;
using UiPath.Studio.Contracts.Packaging;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.Contracts.Utils;
using UiPath.Studio.Shared.Utilities;
using UiPath.Studio.ProjectCompiler.Interfaces;
using UiPath.Studio.ProjectCompiler.LocalizationResources;
using UiPath.Studio.ProjectCompiler.Models;
using UiPath.Studio.Workflow.Shared.Execution;
using UiPath.Studio.Workflow.Shared.ProjectCleanup;
using UiPath.WorkflowProcessor.Common.Interfaces;
using UiPath.WorkflowProcessor.Common.Preprocessing;
using UiPath.WorkflowProcessor.Common.Services;
using LogEventArgs = UiPath.Studio.Contracts.Logs.LogEventArgs;

using ICodedWorkflowFileSystemService = UiPath.Studio.CodedWorkflow.Shared.Interfaces.ICodedWorkflowFileSystemService;

namespace UiPath.Studio.ProjectCompiler.Services;
public sealed class ProjectCompilerService : ProjectCompilerCleanUpService, IProjectCompilerService
{
    /// <summary>
    /// Compared against the exit code returned by the compiler process; a match makes
    /// ShowErrorBoxBasedOnCompileError show the name-not-found message instead of the generic one.
    /// </summary>
    private const int NameNotFoundCSharpCompilationErrorExitCode = -2;
    /// <summary>
    /// Not produced by the process here: CompileAsync passes this value itself when no
    /// UiPath.CodedWorkflows assembly is referenced, so the error box shows the exception message
    /// directly.
    /// </summary>
    private const int CodedWorkflowsPackageMissingExitCode = -3;

    private readonly IOutputLoggerService _outputLogger;
    private readonly ITelemetryProviderExtended _telemetryProvider;
    private readonly ICompilationCache _compilationCache;
    private readonly ILoadingFormService _loadingFormService;
    private readonly IUserMessageService _messageBoxService;
    private readonly ICodedWorkflowFileSystemService _codedWorkflowFileSystemService;
    private readonly ICodeGeneratorServiceRepository _codeGeneratorServiceRepository;
    private readonly WorkflowDocumentPreprocessor.Factory _workflowDocumentProcessorFactory;
    private readonly IApplicationFlagsService _flagsService;
    /// <summary>
    /// Kept as a factory and invoked at each use; ParallelRunCompilerV3 invokes it once to test for
    /// null and again to run the cleanup.
    /// </summary>
    private readonly Func<ICleanupService> _cleanupServiceFactory;
    private readonly ISemanticTypeProvider _semanticTypeProvider;
    /// <summary>
    /// Invoked on every GetWorkflowReferences call; a null result there means workflows are not
    /// expanded, rather than failing.
    /// </summary>
    private readonly Func<IWorkflowReferencesService> _workflowReferencesServiceFactory;
    private readonly IPerformanceLog _performanceLog;

    public ProjectCompilerService(
        IFileSystem fileSystem,
        IOutputLoggerService outputLogger,
        ITelemetryProviderExtended telemetryProvider,
        ICompilationCache compilationCache,
        ILoadingFormService loadingFormService,
        IUserMessageService messageBoxService,
        ICodeGeneratorServiceRepository codeGeneratorServiceRepository,
        ICodedWorkflowFileSystemService codedWorkflowFileSystemService,
        WorkflowDocumentPreprocessor.Factory workflowDocumentProcessorFactory,
        UiPath.Studio.Contracts.Profile.IProfile profile,
        Func<IApplicationFlagsService> flagsService,
        Func<ICleanupService> cleanupServiceFactory,
        ISemanticTypeProvider semanticTypeProvider,
        Func<IWorkflowReferencesService> workflowReferencesServiceFactory,
        IPerformanceLog performanceLog)
        : base(fileSystem, profile)
    {
        _telemetryProvider = telemetryProvider;
        _outputLogger = outputLogger;
        _compilationCache = compilationCache;
        _loadingFormService = loadingFormService;
        _messageBoxService = messageBoxService;
        _codedWorkflowFileSystemService = codedWorkflowFileSystemService;
        _workflowDocumentProcessorFactory = workflowDocumentProcessorFactory;
        // Unlike the other factory parameters, this one is invoked once here and its result is
        // kept for the service's lifetime.
        _flagsService = flagsService();
        _codeGeneratorServiceRepository = codeGeneratorServiceRepository;
        _semanticTypeProvider = semanticTypeProvider;
        _cleanupServiceFactory = cleanupServiceFactory;
        _workflowReferencesServiceFactory = workflowReferencesServiceFactory;
        _performanceLog = performanceLog;
    }

    /// <summary>
    /// Grows the given files into the transitive set of workflow and C# files they depend on, using
    /// a worklist. Workflow files are resolved through GetWorkflowReferences, and C# files through
    /// the preprocessor's dependency tree. Newly found files are queued until nothing is pending.
    /// If any workflow lookup reports the entire project, the walk stops and only IsEntireProject
    /// is set. Rethrows any failure after tracing it.
    /// </summary>
    public async Task<WorkflowReferences> TryCalculateCompilationDependencies(
        string projectName,
        string projectPath,
        IEnumerable<string> workflowsToCompile,
        IDictionary<string, CodeSourceFile> codeSourceFiles)
    {
        try
        {
            var wfDocumentProcessor = _workflowDocumentProcessorFactory(projectPath, projectName);
            // references accumulates every file ever seen, in discovery order.
            // pendingCompilableSet holds only the files not yet expanded.
            var references = new List<string>(workflowsToCompile);
            var pendingCompilableSet = new HashSet<string>(workflowsToCompile);
            var containsEntireProject = false;

            // Expands all pending workflow files in one batch. It returns true only when the
            // lookup says the whole project is needed, which tells the caller to stop.
            async Task<bool> GetWorkflowReferencesFromWorkflows()
            {
                var pendingWorkflows = pendingCompilableSet.Where(f => f.HasWorkflowExtension()).ToArray();
                if (pendingWorkflows.Length == 0)
                {
                    return false;
                }

                // The batch is removed before the lookup so that files added by AddToReferences
                // during this round stay queued for the next round.
                pendingCompilableSet.RemoveWhere(f => f.HasWorkflowExtension());

                var workflowReferences = await GetWorkflowReferences(pendingWorkflows, projectPath);
                if (workflowReferences.IsEntireProject)
                {
                    return true;
                }

                AddToReferences(workflowReferences.Workflows);

                return false;
            }

            // Expands each pending C# file separately. The first argument to
            // TryGetCodeSourceFileDependencyTree is passed as null, and every result is fed
            // through AddToReferences.
            void GetWorkflowReferencesFromCSharpReferences()
            {
                var pendingFiles = pendingCompilableSet.Where(f => f.HasCSharpExtension()).ToArray();

                if (pendingFiles.Length == 0)
                {
                    return;
                }

                pendingCompilableSet.RemoveWhere(f => f.HasCSharpExtension());

                foreach (var file in pendingFiles)
                {
                    var newReferences = wfDocumentProcessor.TryGetCodeSourceFileDependencyTree(
                        null,
                        file,
                        projectPath,
                        codeSourceFiles);

                    AddToReferences(newReferences);
                }
            }

            // Deduplicates against everything already seen using IsPathEqual rather than string
            // equality, so a file is never queued twice. Files that are neither workflows nor C#
            // are dropped.
            void AddToReferences(IEnumerable<string> newReferences)
            {
                foreach (var reference in newReferences)
                {
                    if (references.Exists(wf => wf.IsPathEqual(reference)))
                        continue;

                    if (!reference.HasWorkflowExtension() && !reference.HasCSharpExtension())
                        continue;

                    pendingCompilableSet.Add(reference);
                    references.Add(reference);
                }
            }

            // Each round expands workflows first and then C# files, so dependencies found in
            // either step are picked up in later rounds. For example, suppose workflow A
            // references workflow B and C.cs, and C.cs depends on D.cs and on A. Round one adds B
            // and C.cs, then D.cs; A is skipped as already seen. Round two expands B and D.cs. The
            // result is A and B.
            while (pendingCompilableSet.Count != 0)
            {
                if (await GetWorkflowReferencesFromWorkflows())
                {
                    containsEntireProject = true;
                    break;
                }

                GetWorkflowReferencesFromCSharpReferences();
            }

            var workflowReferences = new WorkflowReferences { IsEntireProject = containsEntireProject };

            if (!workflowReferences.IsEntireProject)
            {
                // C# files were only needed to reach further workflows, so the result keeps
                // workflow files alone. Workflows stays unset when the entire project is required.
                workflowReferences.Workflows = references.Where(r => r.HasWorkflowExtension()).ToArray();
            }

            return workflowReferences;
        }
        catch (Exception e)
        {
            e.Trace();
            throw;
        }
    }

    public Task<CompilerResult> CompileAsync(IProjectCompilerService.ProjectCompilationDependencies deps, IWorkflowProject project, IProjectCompilerSettings settings, IWorkflowProject? originalProject = null)
    {
        // The whole compilation runs inside a tracing activity named CompileAsync, and every early
        // return below still ends that activity.
        return E2ETracing.Tracer.TraceActivity(async activity =>
        {
            // Routes subsequent output log entries to the compile source before anything is
            // logged.
            _outputLogger.ChangeSource(LogEventSource.Compile);

            using var performanceLoggingScope = _performanceLog.TrackInterval(activityName: nameof(ProjectCompilerService) + "." + nameof(CompileAsync));

            // The shadow V3 compile and its telemetry run only when the profile flag is on and the
            // main compile uses neither compiler V3, split compilation nor the Portable target. In
            // that case the two compilers can be compared on the same input.
            var shouldLogParallelCompilersTelemetry = _profile.GetFlag("RunCompilersInParallel") && project?.TargetFramework != TargetFramework.Portable && !settings.EnableSplitCompilation && !settings.UseCompilerV3;

            TelemetryClient.Contracts.IOperation? startedOperation = null;
            if (shouldLogParallelCompilersTelemetry)
            {
                var operation = new CompileAsync();
                operation.SetProjectPackages(project?.Dependencies);
                startedOperation = _telemetryProvider.StartOperation(operation);
            }

            // These locals start as the caller's inputs and may be replaced, first by source
            // enrichment and then by the cache checks, before they reach the compiler.
            IEnumerable<string> compilableSourceFiles = deps.sourceFiles.Select(s => s.FilePath);
            IEnumerable<string> compilableWorkflows = deps.workflowsToCompile;
            IEnumerable<string> mapperEntries = deps.mapperEntries;
            IEnumerable<string> referencedAssemblies = deps.referencedAssemblies;
            IEnumerable<string> localAssemblies = deps.localAssemblies;
            // Coded workflow handling applies only when there are C# sources on a non-Portable
            // target. It requires the UiPath.CodedWorkflows assembly among the referenced
            // assemblies.
            if (deps.sourceFiles.Any() && project?.TargetFramework != TargetFramework.Portable)
            {
                if (!TryGetCodedWorkflowAssemblies(referencedAssemblies, out var codedWorkflowAssemblyPath))
                {
                    var exception = new InvalidOperationException(ExceptionMessages.UnableToPackageCodeDueToMissingDependency);
                    // The internal code CodedWorkflowsPackageMissingExitCode makes the error box
                    // show the missing-dependency message itself.
                    ShowErrorBoxBasedOnCompileError(exception, CodedWorkflowsPackageMissingExitCode);
                    startedOperation?.SendAndDispose();
                    return new CompilerResult { Success = false, Exception = exception };
                }

                // Generated compilable files kept inside the project directory are parsed and
                // enriched together with the user's sources.
                var internalSourceFiles = CodeSourceParseUtil
                    .GetSourceFileDefinitions(_fileSystem, _codedWorkflowFileSystemService.GetInternalGeneratedCompilableFiles(project?.ProjectDirectory));

                try
                {
                    var codedWorkflowsVersion = GetCodedWorkflowsVersion(codedWorkflowAssemblyPath);

                    // A missing or unreadable version, or one below the minimum that supports
                    // async enrichment, is rejected here. The catch below turns it into a failed
                    // result with an error box.
                    if (IsEntryPointEnricherV1(codedWorkflowsVersion))
                    {
                        throw new Exception(strings.CodedWorkflowInvalidInstrumentation);
                    }

                    (mapperEntries, compilableSourceFiles) = await EnrichSourceFiles(mapperEntries, deps.sourceFiles.Concat(internalSourceFiles), referencedAssemblies.Concat(localAssemblies), project, codedWorkflowsVersion);
                }
                catch (Exception exception)
                {
                    ShowErrorBoxBasedOnCompileError(exception, compilationRetCode: 1);
                    startedOperation?.SendAndDispose();
                    return new CompilerResult { Success = false, Exception = exception };
                }
            }

            // The compilation cache is used only when split compilation is on.
            var cacheIsEnabled = settings.EnableSplitCompilation;

            activity?.SetTag("EnableSplitCompilation", settings.EnableSplitCompilation);

            if (cacheIsEnabled)
            {
                // The cache may drop workflows that do not need recompiling.
                // VerifyCachedSourcesCompilation may drop all C# sources in favour of a prebuilt
                // assembly.
                compilableWorkflows = _compilationCache.GetWorkflowsForCompilation(project, compilableWorkflows);
                VerifyCachedSourcesCompilation(project, ref referencedAssemblies, ref compilableSourceFiles);

                // Nothing left to compile and a mapper assembly already matching these mapper
                // entries means the previous output can be reused, so this returns success without
                // starting the compiler.
                if (!compilableWorkflows.Any() && !compilableSourceFiles.Any() &&
                    _compilationCache.MapperAssemblyExists(project?.Name, project?.ExecutionInstallDirectory, mapperEntries))
                {
                    startedOperation?.SendAndDispose();
                    return new CompilerResult { Success = true };
                }
            }

            // Shared by the loading form, which can request cancellation, and by
            // CompileInternalAsync, which kills the compiler process when that happens.
            using var cts = new CancellationTokenSource();

            Exception? compilationException = null;
            bool cancelled = false;
            var exitCode = 0;
            IEnumerable<string>? errorMessages = null;

            // The lambda's bool becomes success. It is true only for a zero exit code with no
            // exception, because exceptions are captured instead of rethrown.
            bool success = await _loadingFormService.ShowLoadingForm<bool>(
                strings.CompilingActivities,
                executeAction: async onProgressChanged =>
                {
                    void OnCompilationProgressChanged(double? newProgressValue)
                    {
                        onProgressChanged?.Invoke(newProgressValue, null);
                    }

                    if (shouldLogParallelCompilersTelemetry)
                    {
                        // The shadow V3 compile starts here and is not awaited, so the user's
                        // compile proceeds alongside it.
                        ParallelRunCompilerV3(mapperEntries, compilableWorkflows, compilableSourceFiles, referencedAssemblies, localAssemblies, project, settings, originalProject).TraceError();
                    }

                    try
                    {
                        CompilerV2Result? compilerV2TelemetryOperation = null;
                        TelemetryClient.Contracts.IOperation? compilerV2StartedOperation = null;

                        // V2 telemetry records the main compile's exit code and error messages, so
                        // it can be compared with the V3 result from the shadow run.
                        if (shouldLogParallelCompilersTelemetry)
                        {
                            compilerV2TelemetryOperation = new CompilerV2Result();
                            compilerV2StartedOperation = _telemetryProvider.StartOperation(compilerV2TelemetryOperation);
                        }

                        (exitCode, errorMessages) = await CompileInternalAsync(new ProjectCompilationInternalDependencies(mapperEntries, compilableWorkflows, compilableSourceFiles, referencedAssemblies, localAssemblies, deps.bindingsFilePath), project, settings, OnCompilationProgressChanged, _outputLogger, originalProject, cts.Token);

                        if (compilerV2TelemetryOperation != null)
                        {
                            compilerV2TelemetryOperation.ExitCode = exitCode;
                            compilerV2TelemetryOperation.ErrorMessages = errorMessages.ToArray();
                        }

                        compilerV2StartedOperation?.SendAndDispose();
                    }
                    catch (Exception exception)
                    {
                        // Captured, not rethrown. This covers a missing compiler executable, so
                        // the form completes normally and the failure reaches the error box and
                        // the result.
                        compilationException = exception;
                    }

                    // A cancellation that coincides with an exception counts as a failure, not a
                    // cancellation, so the error box still appears.
                    cancelled = cts.IsCancellationRequested && compilationException == null;
                    return exitCode == 0 && compilationException == null;
                }, cts, requiresProgressUpdates: true, isCancellable: true);

            // A user cancellation shows no error box. HandleProcessExitMessage has already logged
            // the cancellation.
            if (!success && !cancelled)
            {
                ShowErrorBoxBasedOnCompileError(compilationException, exitCode);
            }

            // The mapper cache file is written after every cached compile, whether or not it
            // succeeded.
            if (cacheIsEnabled)
            {
                _compilationCache.WriteMapperCacheFile(project?.Name, project?.ExecutionInstallDirectory, mapperEntries);
            }

            startedOperation?.SendAndDispose();
            return new CompilerResult { Success = success, Exception = compilationException, CompilerErrors = errorMessages };
        }, "CompileAsync");
    }

    /// <summary>
    /// Tries to find the Coded Workflow Library assemblies path in the available referenced assemblies.
    /// This function verifies if "@<paramref name="assemblyName"/>" can be found within the referenced assemblies.
    /// </summary>
    /// <param name="referencedAssemblies">List of assemblies paths.</param>
    /// <param name="assemblyName">The matching file name where the namespace was found.</param>
    /// <returns>True if any file within <paramref name="referencedAssemblies"/> has the properly defined namespace. Otherwise, false.</returns>
    private bool TryGetCodedWorkflowAssemblies(IEnumerable<string>? referencedAssemblies, out string? assemblyName)
    {
        // This is an ugly hardcoded namespace detection, bound to break, but there's no Automagical way of detecting this _before_ the project is compiled.
        // Also, the alternative: Search for the "UiPath.Runtime.Workflow" package and tell the user they are missing the "CodedWorkflows" package,
        // would be too confusing from a User perspective, especially considering the name "UiPath.Runtime.Workflow.CodedWorkflowsLibrary".
        assemblyName = referencedAssemblies?.FirstOrDefault(a => _fileSystem.Path.GetFileNameWithoutExtension(a) == "UiPath.CodedWorkflows");
        if (assemblyName != null) return true;

        return false;
    }

    /// <summary>
    /// Runs one compiler process and returns its exit code. On a non-zero exit it also returns the
    /// backed-up error messages. Both the main compile and the shadow V3 compile use this method,
    /// each with its own logger, settings and token.
    /// </summary>
    private async Task<(int exitCode, IEnumerable<string> errorMessages)> CompileInternalAsync(ProjectCompilationInternalDependencies deps, IWorkflowProject? project, IProjectCompilerSettings settings, Action<double?>? onProgressChanged, IOutputLoggerService outputLogger, IWorkflowProject? originalProject, CancellationToken cancellationToken)
    {
        return await E2ETracing.Tracer.TraceActivity(async activity =>
        {
            // Clears only the logger passed in. For the shadow run this is the do-nothing logger,
            // so the user's compile log is left alone.
            outputLogger.Clear(LogEventSource.Compile);

            using var performanceLoggingScope = _performanceLog.TrackInterval(methodName: nameof(ProjectCompilerService) + "." + nameof(CompileInternalAsync), activityName: $"workflowsToCompile: {deps.workflowsToCompile?.Count()}, compilableSourceFiles: {deps.compilableSourceFiles?.Count()}");

            // GetArguments also writes the options file whose path is embedded in the returned
            // string. That file is deleted after the process exits.
            var arguments = GetArguments(deps, project, settings, originalProject);

            outputLogger.Log(new LogEventArgs(DateTime.Now, "Compiler args: " + arguments, LogLevel.Trace).WithSource(LogEventSource.Compile));

            // The compiler is looked up in the target framework's bin directory relative to this
            // assembly's folder, and the process also runs from there.
            var compilerPath = project?.TargetFramework.GetTargetBinDirectory(_fileSystem, _fileSystem.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));

            var commandLinePathFile = CommandLineUtils.GetExeOrPortableCommandLinePath(_fileSystem, compilerPath, "UiPath.ActivityCompiler.CommandLine");
            // The message names both the executable that was sought and the directory that was
            // searched.
            if (commandLinePathFile == null) throw new CompilerNotFoundException(string.Format(strings.CompilerNotFound, "UiPath.ActivityCompiler.CommandLine", compilerPath));

            var processStartInfo = CommandLineUtils.GetDotnetStartInfo(commandLinePathFile, arguments).AddTraceContext();
            // Both streams are redirected so that RunProcessAsync can start asynchronous line
            // reading; without redirection, BeginOutputReadLine and BeginErrorReadLine throw.
            processStartInfo.RedirectStandardOutput = true;
            processStartInfo.RedirectStandardError = true;
            processStartInfo.StandardOutputEncoding = Encoding.UTF8;
            processStartInfo.StandardErrorEncoding = Encoding.UTF8;
            processStartInfo.WorkingDirectory = compilerPath;
            processStartInfo.CreateNoWindow = true;

            using var telemetryOperation = _telemetryProvider.CreateTelemetryOperationScope<MultipleFilesOperation>("CompileOperation");
            // The file count reported to telemetry is the number of mapper entries, not the number
            // of workflows or sources.
            telemetryOperation.TelemetryOperation.FileCount = deps.mapperEntries.Count();

            // EnableRaisingEvents must be true for the Exited handler in RunProcessAsync to fire;
            // otherwise the awaited task would never complete.
            using var process = new Process { EnableRaisingEvents = true, StartInfo = processStartInfo };
            using var processContext = new WorkflowProcessorProcessExecutionContext(process, outputLogger, onProgressChanged);

            // Messages at Error and Fatal level are backed up in the context.
            // RetrieveMessageBackup returns them below when the exit code is non-zero.
            processContext.ActivateMessageBackup(new[] { LogLevel.Error, LogLevel.Fatal });

            // Must be registered before the process starts, so a cancellation during the run kills
            // it.
            RegisterCompileCancellationHandler(processContext, cancellationToken);

            var exitCode = await RunProcessAsync(process);

            // The parameterless WaitForExit also waits for the redirected asynchronous output to
            // finish, so no late lines are lost before the backup is read.
            process.WaitForExit();
            // Splitting the arguments on quotes takes the options file path from between the first
            // pair of quotes. For example, studio --optionsFile "T/ab12cd34.xyz" splits into three
            // parts, and index 1 is T/ab12cd34.xyz.
            _fileSystem.File.Delete(arguments.Split('"')[1]);

            HandleProcessExitMessage(processContext);

            // A zero exit code returns no messages, even if errors were logged.
            IEnumerable<string> errorMessages = exitCode != 0 ? processContext.RetrieveMessageBackup() : Enumerable.Empty<string>();

            return (exitCode, errorMessages);
        }, "CompileInternalAsync");
    }

    /// <summary>
    /// Parses an entry point from each source file's syntax tree and drops files that yield none.
    /// It attaches semantic information using all sources and assemblies, then asks the V2 entry
    /// point generator for enriched files. These generated files are appended both to the mapper
    /// entries and to the compilable source files.
    /// </summary>
    private async Task<(IEnumerable<string> MapperEntries, IEnumerable<string> SourceFiles)> EnrichSourceFiles(IEnumerable<string> mapperEntries, IEnumerable<CodeSourceFile> sourceFiles, IEnumerable<string> assembliesPaths, IWorkflowProject project, SemanticVersion? codedWorkflowsInstalledVersion)
    {
        return await E2ETracing.Tracer.TraceActivity(async activity =>
        {
            var entryPoints = sourceFiles
                .Select(x => x.RootSyntaxNode.ParseEntryPoint(x.FilePath))
                .Where(x => x != null).ToList() ?? [];

            // The semantic model spans every source file and assembly, not just the files with
            // entry points, so types referenced across files can be resolved.
            await _semanticTypeProvider.AddSemanticInfo(entryPoints.ToArray(), new SemanticModelContext(sourceFiles, assembliesPaths));

            var enrichedMapperEntries = _codeGeneratorServiceRepository
                .GetGenerator<IEntrypointCodeGeneratorServiceV2>()
                .GenerateEnrichedEntryPoints(new GenerateCodeOptions(project?.ProjectDirectory, project?.Name!, null) { CodedWorkflowsVersion = codedWorkflowsInstalledVersion }, entryPoints.ToList());

            var allMapperEntries = mapperEntries.Concat(enrichedMapperEntries);
            // Source files are reduced to their paths here, and the generated files are compiled
            // alongside them.
            var allSourceFiles = sourceFiles.Select(s => s.FilePath).Concat(enrichedMapperEntries);

            return (allMapperEntries, allSourceFiles);
        }, "EnrichSourceFiles");
    }

    /// <summary>
    /// When the cache holds a valid sources assembly for these exact files, C# compilation is
    /// skipped. Any assembly in the install directory whose name ends in Core.dll is referenced
    /// instead. If the cache check fails, both collections are left unchanged.
    /// </summary>
    private void VerifyCachedSourcesCompilation(IWorkflowProject? project, ref IEnumerable<string> referencedAssemblies, ref IEnumerable<string> compilableSourceFiles)
    {
        if (!_compilationCache.HasValidSourcesAssembly(project?.Name, project?.ExecutionInstallDirectory, compilableSourceFiles))
            return;

        compilableSourceFiles = Enumerable.Empty<string>();

        // GetFiles would throw on a missing directory, so the prebuilt references are added only
        // when it exists.
        if (_fileSystem.Directory.Exists(project?.ExecutionInstallDirectory))
            referencedAssemblies = referencedAssemblies.Concat(_fileSystem.Directory.GetFiles(project?.ExecutionInstallDirectory!, "*Core.dll"));
    }

    /// <summary>
    /// Picks the message by code. CodedWorkflowsPackageMissingExitCode shows the exception's own
    /// message without the exception object, NameNotFoundCSharpCompilationErrorExitCode shows a
    /// specific name-not-found message, and any other code shows the generic failure dialog. The
    /// last two also pass the exception, which may be null.
    /// </summary>
    private void ShowErrorBoxBasedOnCompileError(Exception? compilationException, int compilationRetCode = 0)
    {
        if (compilationRetCode == CodedWorkflowsPackageMissingExitCode)
        {
            _messageBoxService.ShowError(compilationException?.Message, LocalizationResources.strings.ErrorMessageBox_Title);
        }
        else if (compilationRetCode == NameNotFoundCSharpCompilationErrorExitCode)
        {
            _messageBoxService.ShowError(strings.CompileFailed_NameWasNotFoundInNamespace, LocalizationResources.strings.ErrorMessageBox_Title, compilationException);
        }
        else
        {
            _messageBoxService.ShowError(strings.DialogCompileFailed, LocalizationResources.strings.ErrorMessageBox_Title, compilationException);
        }
    }

    private void HandleProcessExitMessage(WorkflowProcessorProcessExecutionContext processContext)
    {
        // IsCancelled is set by the cancellation handler, so the message goes both to the compile
        // log and to Trace.
        if (processContext.IsCancelled)
        {
            _outputLogger.Log(new LogEventArgs(DateTime.Now, strings.CompileCancelledOrTimedOut, LogLevel.Error).WithSource(LogEventSource.Compile));
            Trace.TraceInformation(strings.CompileCancelledOrTimedOut);
        }
    }

    private void RegisterCompileCancellationHandler(WorkflowProcessorProcessExecutionContext processContext, CancellationToken cancellationToken)
    {
        // Kill runs on the thread that cancels the token. A failure to stop the process is logged
        // as a warning rather than thrown into the canceller.
        cancellationToken.Register(() =>
        {
            try
            {
                processContext.Process?.Kill();
            }
            catch (Exception e)
            {
                var exceptionMessage = string.Format(ExceptionMessages.UnableToStopCompiler, e.Message);
                _outputLogger.Log(new LogEventArgs(DateTime.Now, exceptionMessage, LogLevel.Warn).WithSource(LogEventSource.Compile));
                Trace.TraceWarning(e.ToString());
            }
            finally
            {
                // Set even when Kill threw, so the run is still reported as cancelled or timed
                // out.
                processContext.IsCancelled = true;
            }
        });
    }

    /// <summary>
    /// Turns the process exit into a task carrying the exit code. The caller must already have set
    /// EnableRaisingEvents and redirected both streams.
    /// </summary>
    private static Task<int> RunProcessAsync(Process process)
    {
        var tcs = new TaskCompletionSource<int>();

        // Subscribed before Start so that a process which exits immediately still completes the
        // task.
        process.Exited += (_, _) =>
        {
            tcs.SetResult(process.ExitCode);
        };

        process.Start();
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
        return tcs.Task;
    }

    /// <summary>
    /// Builds CompilerOptions from the dependencies, project and settings, and serializes them as
    /// JSON into a new randomly named temp file. It returns the command-line arguments that point
    /// the compiler at that file. The caller deletes the file after the process exits.
    /// </summary>
    private string GetArguments(ProjectCompilationInternalDependencies deps, IWorkflowProject? project, IProjectCompilerSettings settings, IWorkflowProject? originalProject = null)
    {
        // The default runtime assemblies and the project's web service assemblies are always added
        // to the caller's references.
        var libraries = deps.referencedAssemblies.Concat(GetDefaultReferences()).Concat(GetWebServicesReferences(project));

        // Empty paths are removed and exact duplicates collapsed. Paths that differ only in case
        // or separators stay distinct.
        var dependencies = libraries
             .Where(asm => !string.IsNullOrEmpty(asm))
             .Distinct()
             .ToArray();

        var isPortable = project?.TargetFramework == TargetFramework.Portable;

        // Many values depend on the target: Portable turns off the embedded mapper function and
        // isolated workflows and turns on workflow processing. A null project yields VB
        // expressions and a relative .local/install temporary folder.
        var compilerOptions = new CompilerOptions
        {
            Dependencies = [.. dependencies],
            LibraryName = project?.Name,
            ProjectNameOriginal = originalProject?.Name ?? project?.Name,
            OutputFolder = settings.OutputDirectory,
            ProjectDirectory = project?.ProjectDirectory,
            MapperEntries = [.. deps.mapperEntries],
            WorkflowsToCompile = [.. deps.workflowsToCompile],
            Version = settings.Version?.ToFileVersionInfoString(),
            PrivateActivities = project?.DesignOptions?.LibraryOptions?.PrivateWorkflows?.ToArray() ?? [],
            UICultureCode = Thread.CurrentThread.CurrentUICulture.Name,
            NeedsCurrentWorkingDirectoryResolve = settings.NeedsCurrentWorkingDirectoryResolve,
            ActivitiesRootCategory = settings.ActivitiesRootCategory,
            ExpressionLanguage = project != null && project.ExpressionLanguage == ExpressionLanguage.CSharp ? "C#" : "VB",
            CompileExpressions = settings.CompileExpressions,
            EmbedMapperFunction = !isPortable,
            InvokeWorkflowProcessing = isPortable,
            EnableRunInIsolationWorkflows = !isPortable,
            AddActivitiesMetadata = settings.AddActivitiesMetadata,
            SplitCompilation = settings.EnableSplitCompilation,
            UseCompilerV3 = settings.UseCompilerV3,
            IsWebApp = settings.IsWebApp,
            IgnoreXamlViewNodes = project?.TargetFramework is TargetFramework.Windows or TargetFramework.Portable,
            SourceFiles = deps.compilableSourceFiles.ToArray(),
            TemporarySourceFilesFolder = Path.Combine(project?.ProjectDirectory ?? string.Empty, ".local", "install"),
            DebuggableSources = deps.compilableSourceFiles.Any() && settings.EnableSplitCompilation,
            OutOfBandReferences = GetOutOfBandAssemblyReferences(deps.localAssemblies),
            BindingsFilePath = deps.bindingsFilePath,
            GenerateSourcesForDebug = _profile.GetFlag("GenerateSourcesForDebug"),
            CompileLongStrigsToResources = _profile.GetFlag("CompileLongStrigsToResources"),
            CompileAllExpressionsToSingleAssembly = _flagsService?.GetCachedFlag(KnownApplicationFlags.Compiler_CompileAllExpressionsToSingleAssembly) ?? true
        };

        // The relative content path is computed only when the compiler has to resolve the working
        // directory; otherwise it stays unset.
        if (compilerOptions.NeedsCurrentWorkingDirectoryResolve)
        {
            compilerOptions.ContentFolderRelativePath = GetContentFolderRelativePath(project);
        }

        // A random file name in the system temp folder gives each compile, including a concurrent
        // shadow compile, its own options file.
        var optionsTempPath = _fileSystem.Path.Combine(_fileSystem.Path.GetTempPath(), _fileSystem.Path.GetRandomFileName());

        using (var optionsStream = _fileSystem.File.OpenWrite(optionsTempPath))
        {
            var serializer = new DataContractJsonSerializer(typeof(CompilerOptions));
            serializer.WriteObject(optionsStream, compilerOptions);
        }

        // The quotes around the path are what CompileInternalAsync relies on when it extracts the
        // path for deletion.
        var arguments = $"studio --optionsFile \"{optionsTempPath}\"";
        Trace.TraceInformation($"Running compiler arguments [{arguments}].");


        return arguments;
    }

    private static string[] GetDefaultReferences()
    {
        // Passes the locations of the assemblies defining IWorkflowRuntime and
        // UiPath.Constants.Project, so the compiler can always resolve those types.
        return [typeof(IWorkflowRuntime).Assembly.Location, typeof(UiPath.Constants.Project).Assembly.Location];
    }

    private static IEnumerable<string> GetWebServicesReferences(IWorkflowProject? project)
    {
        // A null project or a null web services list yields no references, never null.
        return project?.WebServices?.Select(w => project.GetWebAssemblyPath(w.UniqueReference, w.Namespace)) ?? Enumerable.Empty<string>();
    }

    private static string GetContentFolderRelativePath(IWorkflowProject? project)
    {
        // Gives the path from the package lib folder to the package content folder. It is only
        // used when working directory resolution is needed.
        return (project?.PackageContentFolder).GetNavigationRelativePath(project?.PackageLibFolder);
    }

    /// <summary>
    /// Returns at most one name: that of the first local assembly whose file name starts with
    /// GlobalVariables, ignoring case. For example, globalvariables.Custom.dll yields
    /// globalvariables.Custom. No match yields an empty array.
    /// </summary>
    private static string[] GetOutOfBandAssemblyReferences(IEnumerable<string> localAssemblies)
    {
        foreach (var asm in localAssemblies)
        {
            var assemblyName = Path.GetFileNameWithoutExtension(asm);

            if (assemblyName.StartsWith("GlobalVariables", StringComparison.OrdinalIgnoreCase))
            {
                return [assemblyName];
            }
        }

        return Array.Empty<string>();
    }

    /// <summary>
    /// Returns true, meaning the installed package is too old for async enrichment, when the
    /// version is unknown or the minimum cannot be parsed. It also returns true when the installed
    /// version is below the minimum. For example, with a minimum of 2.0.0, version 1.9.3 returns
    /// true and 2.0.0 returns false.
    /// </summary>
    private static bool IsEntryPointEnricherV1(SemanticVersion? codedWorkflowsInstalledVersion)
    {
        if (codedWorkflowsInstalledVersion is null)
        {
            return true;
        }

        if (SemanticVersion.TryParse(CodedWorkflowVersioningConstants.MinimumRequirementAsyncEnrichementPackageCodedWorkflows.Version, out var minimumVersion) && minimumVersion <= codedWorkflowsInstalledVersion)
        {
            return false;
        }

        return true;
    }

    private static SemanticVersion? GetCodedWorkflowsVersion(string? codedWorkflowAssemblyPath)
    {
        try
        {
            var assemblyName = AssemblyName.GetAssemblyName(codedWorkflowAssemblyPath ?? string.Empty);

            if (assemblyName.Version != null)
            {
                return new SemanticVersion(assemblyName.Version.Major, assemblyName.Version.Minor, assemblyName.Version.Build);
            }
        }
        catch (Exception)
        {
            // We don't care if this fails. Moreover, we don't have a way to know the version.
        }

        return null;
    }


    /// <summary>
    /// Copies the project folder to a temporary directory and compiles the copy with compiler V3,
    /// recording the exit code and errors to telemetry. If that fails and a cleanup service exists,
    /// it strips unused namespaces from the copied workflows and compiles again. The temporary
    /// directory is deleted afterwards.
    /// </summary>
    private async Task ParallelRunCompilerV3(IEnumerable<string> mapperEntries, IEnumerable<string> compilableWorkflows, IEnumerable<string> compilableSourceFiles, IEnumerable<string> referencedAssemblies, IEnumerable<string> localAssemblies, IWorkflowProject? project, IProjectCompilerSettings settings, IWorkflowProject? originalProject)
    {
        // Temp folder is created for parallel compilations without impacting the compilation that is triggered by the user.
        var tempProjectDirectory = _fileSystem.GetTemporaryDirectory();
        // The copy is taken from the folder containing the project file, and the fake project
        // reports the temporary folder as its project directory.
        var projectJsonDirectory = _fileSystem.Path.GetDirectoryName(project?.FilePath);
        _fileSystem.CopyDirectory(projectJsonDirectory!, tempProjectDirectory);
        var fakeProject = new FakeWorkflowProject(project!, tempProjectDirectory);
        // Forces compiler V3 and sends output into the temporary folder, so nothing is written to
        // the user's output directory.
        var fakeProjectCompilerSettings = new FakeProjectCompilerSettings(settings, tempProjectDirectory);
        var exitCode = 0;
        FakeOutputLoggerService fakeOutputLogger = new FakeOutputLoggerService();

        // Maps each absolute path to the same relative location under the temporary folder. For
        // example, P/sub/Main.xaml with project directory P becomes T/sub/Main.xaml. The result is
        // lazy and is re-evaluated each time it is enumerated.
        IEnumerable<string> RemapFiles(IEnumerable<string> initialFiles)
        {
            return initialFiles
                .Select(absolutePath => absolutePath.GetPathRelativeTo(project?.ProjectDirectory))
                .Select(relativePath => _fileSystem.Path.Combine(tempProjectDirectory, relativePath));
        }

        try
        {
            var remappedMapperEntries = RemapFiles(mapperEntries);
            var remappedCompilableWorkflows = RemapFiles(compilableWorkflows);
            var remappedCompilableSourceFiles = RemapFiles(compilableSourceFiles);

            using (var compilerResultOperation = _telemetryProvider.CreateTelemetryOperationScope<CompilerV3Result>(nameof(ParallelRunCompilerV3)))
            {
                (exitCode, var errorMessages) = await CompileInternalAsync(new ProjectCompilationInternalDependencies(remappedMapperEntries, remappedCompilableWorkflows, remappedCompilableSourceFiles, referencedAssemblies, localAssemblies), fakeProject, fakeProjectCompilerSettings, onProgressChanged: _ => { }, fakeOutputLogger, originalProject, CancellationToken.None);

                compilerResultOperation.TelemetryOperation.ExitCode = exitCode;
                compilerResultOperation.TelemetryOperation.ErrorMessages = errorMessages.ToArray();
            }

            // The retry runs only after a failed first attempt and only when the factory returns a
            // service.
            if (exitCode != 0 && _cleanupServiceFactory() != null)
            {
                using (var cleanupResultOperation = _telemetryProvider.CreateTelemetryOperationScope<CleanupResult>(nameof(ParallelRunCompilerV3)))
                {
                    // The cleanup works on the remapped paths, so only the temporary copies of the
                    // workflows are changed before the retry.
                    var unusedNamespaces = await _cleanupServiceFactory().CleanupWorkflowsSilently(remappedCompilableWorkflows);

                    cleanupResultOperation.TelemetryOperation.UnusedNamespaces = unusedNamespaces.ToArray();
                }

                using (var compilerResultOperation = _telemetryProvider.CreateTelemetryOperationScope<CompilerV3Result>(nameof(ParallelRunCompilerV3)))
                {
                    (exitCode, var errorMessages) = await CompileInternalAsync(new ProjectCompilationInternalDependencies(remappedMapperEntries, remappedCompilableWorkflows, remappedCompilableSourceFiles, referencedAssemblies, localAssemblies), fakeProject, fakeProjectCompilerSettings, onProgressChanged: _ => { }, fakeOutputLogger, originalProject, CancellationToken.None);

                    compilerResultOperation.TelemetryOperation.ExitCode = exitCode;
                    compilerResultOperation.TelemetryOperation.ErrorMessages = errorMessages.ToArray();
                }
            }
        }
        finally
        {
            try
            {
                // Removes the copy whatever the outcome; a failed delete is ignored so that it
                // cannot surface from this run.
                _fileSystem.Directory.Delete(tempProjectDirectory, recursive: true);
            }
            catch (Exception)
            {
                // Ignore caught exeptions
            }

        }
    }

    /// <summary>
    /// Falls back to returning the input workflows unchanged when no references service is
    /// available, so dependency calculation then adds no further workflows.
    /// </summary>
    private Task<WorkflowReferences> GetWorkflowReferences(IReadOnlyCollection<string> workflowsToCompile, string projectPath)
    {
        var workflowReferencesService = _workflowReferencesServiceFactory();
        if (workflowReferencesService == null)
        {
            return Task.FromResult(new WorkflowReferences { Workflows = workflowsToCompile });
        }

        return workflowReferencesService.GetWorkflowReferences(workflowsToCompile, projectPath, default);
    }

    private class FakeWorkflowProject : IWorkflowProject
    {
        public FakeWorkflowProject(IWorkflowProject originalWorkflowProject, string projectDirectory)
        {
            // FilePath still refers to the original project file; only ProjectDirectory is
            // redirected.
            FilePath = originalWorkflowProject.FilePath;
            ProjectDirectory = projectDirectory;
            WebServices = originalWorkflowProject.WebServices;
            TargetFramework = originalWorkflowProject.TargetFramework;

            Name = originalWorkflowProject.Name;

            DesignOptions = originalWorkflowProject.DesignOptions;
            ExpressionLanguage = originalWorkflowProject.ExpressionLanguage;
            PackageContentFolder = originalWorkflowProject.PackageContentFolder;
            PackageLibFolder = originalWorkflowProject.PackageLibFolder;
        }

        public IEnumerable<Package> Dependencies => throw new NotImplementedException();
        public string Description { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string[] ExcludedFiles { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string FilePath { get; set; }
        public bool IsTemplate { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string LocalDataDirectory => throw new NotImplementedException();
        public string Main { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string MainPath => throw new NotImplementedException();
        public string Name { get; set; }

        public string ProjectId => throw new NotImplementedException();

        public string? PreviousProjectId { get; set; }

        public void SetProjectId(Guid projectId)
        {
            throw new NotImplementedException();
        }

        public ISet<string> PackageTags => throw new NotImplementedException();
        public string PackageContentFolder { get; set; }
        public string PackageLibFolder { get; set; }
        public string ProjectDirectory { get; set; }
        public ProjectVersion ProjectVersion { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public IEnumerable<string> WebServicesAssemblies => throw new NotImplementedException();
        public RuntimeOptions RuntimeOptions => throw new NotImplementedException();
        public DesignOptions DesignOptions { get; set; }
        public ExpressionLanguage ExpressionLanguage { get; set; }
        public ICollection<ProjectWebServiceData> WebServices { get; set; }
        public ICollection<ProjectEntitiesStoreData> EntitiesStores => throw new NotImplementedException();
        public ProjectArguments Arguments { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public ICollection<EntryPoint> EntryPoints => throw new NotImplementedException();
        public TemplateProjectData TemplateProjectData => throw new NotImplementedException();
        public PublishData PublishData => throw new NotImplementedException();
        public TargetFramework TargetFramework { get; set; }
        public string ExecutionInstallDirectory => throw new NotImplementedException();
        public string GeneratedContentDirectory => throw new NotImplementedException();
        public string PackageTempCompileDirectory => throw new NotImplementedException();
        public string PackageBindingsFilePath => throw new NotImplementedException();
        public string CoverageMergeWorkflowPath { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string AutomationHubIdeaUrl { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public IWorkflowProjectDesignData DesignData => throw new NotImplementedException();
        public IEnumerable<string> ReferencedAssemblies { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public string PerformanceTestingBootloaderPath { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public IEnumerable<ProjectPackage> ReferencedPackages => throw new NotImplementedException();
        public bool MustRestoreAllDependencies => throw new NotImplementedException();
        public bool IsApp => throw new NotImplementedException();

        public string AppId { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

        public string ProjectNameOriginal { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

        public void GenerateProjectId()
        {
            throw new NotImplementedException();
        }

        public void SetDependencies(IEnumerable<Package> dependencies)
        {
            throw new NotImplementedException();
        }

        public string ToJson()
        {
            throw new NotImplementedException();
        }

        public void UpdateProjectVersion(ProjectVersion version)
        {
            throw new NotImplementedException();
        }

        public void SetReferencedPackages(IEnumerable<ProjectPackage> references)
        {
            throw new NotImplementedException();
        }

        public IReadOnlyCollection<string> GetAssemblies(AssemblySource sources)
        {
            throw new NotImplementedException();
        }

        public void RegisterLocalAssemblyReader(ILocalAssembliesReader localAssembliesReader)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Settings for the shadow compile. The constructor copies most values from the user's
    /// settings, forces compiler V3 and redirects OutputDirectory to the temporary folder.
    /// ReadyToRun throws if read.
    /// </summary>
    private class FakeProjectCompilerSettings : IProjectCompilerSettings
    {
        public bool UseCompilerV3 { get; set; } = true;

        public FakeProjectCompilerSettings(IProjectCompilerSettings originalProjectCompilerSettings, string outputDirectory)
        {
            OutputDirectory = outputDirectory;
            Version = originalProjectCompilerSettings.Version;
            NeedsCurrentWorkingDirectoryResolve = originalProjectCompilerSettings.NeedsCurrentWorkingDirectoryResolve;
            ActivitiesRootCategory = originalProjectCompilerSettings.ActivitiesRootCategory;
            CompileExpressions = originalProjectCompilerSettings.CompileExpressions;
            AddActivitiesMetadata = originalProjectCompilerSettings.AddActivitiesMetadata;
            EnableSplitCompilation = originalProjectCompilerSettings.EnableSplitCompilation;
        }

        public ProjectVersion Version { get; set; }

        public bool AddActivitiesMetadata { get; set; }

        public string ActivitiesRootCategory { get; set; }

        public bool CompileExpressions { get; set; }

        public bool ReadyToRun { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

        public bool NeedsCurrentWorkingDirectoryResolve { get; set; }

        public string OutputDirectory { get; set; }

        public bool EnableSplitCompilation { get; set; }

        public bool IsWebApp { get; set; }
    }

    /// <summary>
    /// A logger whose methods do nothing, so the shadow compile neither clears nor writes to the
    /// user's compile output.
    /// </summary>
    private class FakeOutputLoggerService : IOutputLoggerService
    {
        public event EventHandler<LogSourceEventArgs> ClearRaised;

        public event EventHandler<LogEventArgs> LogRaised;

        public event EventHandler<LogSourceEventArgs> SourceChanged;

        public void ChangeSource(LogEventSource? source = null)
        {
        }

        public void Clear(LogEventSource? source = null)
        {
        }

        public void Log(LogEventArgs logEventArgs)
        {
        }
    }

    /// <summary>
    /// Carries the inputs to one compiler run. bindingsFilePath is optional and stays null for the
    /// shadow compile.
    /// </summary>
    private record ProjectCompilationInternalDependencies(
        IEnumerable<string> mapperEntries,
        IEnumerable<string> workflowsToCompile,
        IEnumerable<string> compilableSourceFiles,
        IEnumerable<string> referencedAssemblies,
        IEnumerable<string> localAssemblies,
        string? bindingsFilePath = null)
    {
    }
}
