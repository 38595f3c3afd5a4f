/*
 * Runs one workflow analysis of the project named by a project JSON file and returns the analyzer
 * messages it collects. AnalyzeProject makes the path absolute and resets the per-run fields: a
 * completion source with a 600-second timer, a fresh callback and the current directory. It then
 * loads the project and races AnalyzeProjectInternal against the completion source. The internal
 * path picks an external-process session for the legacy target framework and a local session
 * otherwise. It configures rules, validates, and analyzes only when validation left no messages;
 * CheckAnalysisResult then reads those messages from the shared callback.
 */
using System.Diagnostics;
using System.IO.Abstractions;
using UiPath.Analyzer.Shared;
using UiPath.Analyzer.Shared.Args;
using UiPath.Analyzer.Shared.Interfaces;
using UiPath.Analyzer.Shared.Service;
using UiPath.Models;
using UiPath.Packaging.E2ETracing;
using UiPath.Project.Interfaces;
using UiPath.Shared;
using UiPath.Studio.Analyzer.Models;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Logs;
using UiPath.Studio.Workflow.Shared.Logging;
using UiPath.Studio.Workflow.Shared.Utilities;
using UiPath.Workflow.StandaloneAnalyzer.ExternalProcess;
using UiPath.Workflow.StandaloneAnalyzer.Interfaces;
using UiPath.Workflow.StandaloneAnalyzer.Local;
using LogEventArgs = UiPath.Studio.Contracts.Logs.LogEventArgs;

namespace UiPath.Workflow.StandaloneAnalyzer;

internal sealed class StandaloneAnalyzerService : IWorkflowAnalyzerService, IDisposable
{
    /// <summary>
    /// Lifetime of the timer started in Initialize; when it elapses the completion source gets
    /// TimedOut, and the same number appears in the timeout exception text.
    /// </summary>
    private const int TimeoutInSeconds = 600;
    private readonly IWorkflowAnalyzerProject _workflowAnalyzerProject;
    private readonly IFileSystem _fileSystem;
    private readonly IOutputLoggerService _outputLoggerService;

    private readonly ISettingsLoader _settingsLoader;
    private readonly IRulesConfigSessionFactory _rulesConfigSessionFactory;
    private readonly LocalAnalyzerSession.Factory _localAnalyzerSessionFactory;
    private readonly Func<ILocalAnalyzerContext> _analyzerContextFactory;
    /// <summary>
    /// Raced against the internal analysis in AnalyzeProject and also handed to
    /// ExternalAnalyzerSession, so whichever completes first decides the returned status.
    /// </summary>
    private TaskCompletionSource<AnalysisStatus> _taskCompletionSource;
    private CancellationTokenSource _cancellationTokenSource;
    /// <summary>
    /// Collects messages and work-completion signals for both session kinds; it is recreated on
    /// every run, so messages from an earlier call are not returned again.
    /// </summary>
    private WorkflowAnalyzerCallback _workflowAnalyzerCallback;
    private bool _isDisposed;

    public StandaloneAnalyzerService
    (IWorkflowAnalyzerProject workflowAnalyzerProject, IFileSystem fileSystem, IOutputLoggerService outputLoggerService,
        LocalAnalyzerSession.Factory localAnalyzerSessionFactory, Func<ILocalAnalyzerContext> analyzerContextFactory, ISettingsLoader settingsLoader, IRulesConfigSessionFactory rulesConfigSessionFactory)
    {
        _workflowAnalyzerProject = workflowAnalyzerProject;
        _fileSystem = fileSystem;
        _outputLoggerService = outputLoggerService;
        _localAnalyzerSessionFactory = localAnalyzerSessionFactory;
        _analyzerContextFactory = analyzerContextFactory;
        _settingsLoader = settingsLoader;
        _rulesConfigSessionFactory = rulesConfigSessionFactory;
    }


    /// <summary>
    /// Returns the collected messages, or throws ArgumentException when the file is missing,
    /// ApplicationException when the session exited and TimeoutException when the timer won the
    /// race.
    /// </summary>
    public Task<IEnumerable<IAnalyzerMessage>> AnalyzeProject(string projectJsonFilePath, PackageRestoreContext packageRestoreContext = null, AnalyzerAction action = AnalyzerAction.Analyze, string rulesConfigFile = null, RulesConfigFileType rulesConfigType = RulesConfigFileType.Default, string defaultTraceLevel = "Error", string language = "en", Action<LogEventArgs> logEvent = null)
    {
        return E2ETracing.Tracer.TraceActivity(async activity =>
        {
            activity?.SetTag("Action", action.ToString());
            // Resolved before Initialize changes the current directory, so a relative path is
            // taken against the caller's directory and GetDirectoryName yields a real folder.
            projectJsonFilePath = _fileSystem.Path.GetFullPath(projectJsonFilePath);
            Initialize(projectJsonFilePath);
            InitLogEventCallback(logEvent);
            var projectJsonFileInfo = GetProjectJsonFileInfo(projectJsonFilePath);
            // The context lives until the traced lambda returns, which is after the analysis has
            // been awaited.
            using var context = _analyzerContextFactory();
            var (projectWorkItem, assemblies) = await _workflowAnalyzerProject.LoadProject(projectJsonFileInfo.FullName, packageRestoreContext, action, context);
            using var rulesConfigSession = _rulesConfigSessionFactory.Create(rulesConfigFile, rulesConfigType, defaultTraceLevel);
            activity?.SetTag("RunType", projectWorkItem.RunType);
            activity?.SetTag("ExpressionLanguage", projectWorkItem.ExpressionLanguage);
            activity?.SetTag("HasModernBehavior", projectWorkItem.HasModernBehavior);
            activity?.SetTag("ProjectOutputType", projectWorkItem.ProjectOutputType);
            activity?.SetTag("ProjectProfileType", projectWorkItem.ProjectProfileType);
            activity?.SetTag("RequiresUserInteraction", projectWorkItem.RequiresUserInteraction);
            activity?.SetTag("TargetFramework", projectWorkItem.TargetFramework);
            activity?.SetTag("PackageReferences", projectWorkItem.PackageReferences?.Select(pr => pr.Name + "." + pr.Version));
            // AnalyzeProjectInternal disposes the token source as soon as it starts, which stops
            // the timer, so the 600-second limit covers Initialize through project loading; after
            // that only the external session can complete the completion source.
            var task = await Task.WhenAny(_taskCompletionSource.Task,
                            AnalyzeProjectInternal(context, projectWorkItem, action, assemblies, rulesConfigSession, language, logEvent));
            // Unwraps the status of whichever task won the race.
            var result = await task;
			return CheckAnalysisResult(result);
        });
    }

    private void Initialize(string projectJsonPath)
    {
        _taskCompletionSource = new TaskCompletionSource<AnalysisStatus>();
        _cancellationTokenSource = new CancellationTokenSource(TimeSpan.FromSeconds(TimeoutInSeconds));
        // TrySetResult leaves an already completed source untouched instead of throwing; the
        // callback runs on the timer thread without posting to any captured context.
        _cancellationTokenSource.Token.Register(() => _taskCompletionSource.TrySetResult(AnalysisStatus.TimedOut), useSynchronizationContext: false);
        _workflowAnalyzerCallback = new WorkflowAnalyzerCallback();
        // Changes the process-wide current directory to the project folder, which affects every
        // relative path resolved afterwards.
        _fileSystem.Directory.SetCurrentDirectory(_fileSystem.Path.GetDirectoryName(projectJsonPath));
    }

    /// <summary>
    /// Only a redirecting logger can forward output to the caller's callback; with any other logger
    /// the callback gets just the messages this class raises itself.
    /// </summary>
    private void InitLogEventCallback(Action<LogEventArgs> logEvent)
    {
        if (logEvent != null)
        {
            if (_outputLoggerService is IRedirectingOutputLoggerService redirectionService)
                redirectionService.RegisterLogEventCallback(logEvent);
        }
    }

    private async Task<AnalysisStatus> AnalyzeProjectInternal(ILocalAnalyzerContext context, ProjectWorkItem projectWorkItem, AnalyzerAction action, string[] assemblies, RulesConfigSession rulesConfigSession, string language, Action<LogEventArgs> logEvent)
    {
        if (logEvent == null)
            logEvent = (args) => { };

        _cancellationTokenSource?.Dispose();
        _cancellationTokenSource = null;
        // await using disposes the session asynchronously on every return path, including the
        // early Exited return.
        await using IAnalyzerFactory session = CreateAnalyzerSession(context, projectWorkItem, action, assemblies, language);
        var workflowAnalyzer = await session.CreateWorkflowAnalyzer();
        if (workflowAnalyzer is null)
        {
            // CheckAnalysisResult turns this status into an ApplicationException.
            return AnalysisStatus.Exited;
        }

        await ConfigWorkflowAnalyzer(workflowAnalyzer, assemblies, projectWorkItem.ProjectProfileType, rulesConfigSession, projectWorkItem.TargetFramework, projectWorkItem.Directory);

        if (action.ShouldAnalyze())
        {
            // A default trace level is applied only when no rules config file path is set;
            // otherwise null is passed and SetupRules changes nothing.
            await SetupRules(workflowAnalyzer, string.IsNullOrEmpty(rulesConfigSession.RulesConfigFilePath) ? rulesConfigSession.DefaultTraceLevel : null);
        }

        // Validation is skipped for a project with no files.
        if (action.HasFlag(AnalyzerAction.Validate) && projectWorkItem.Files.Any())
        {
            logEvent(new LogEventArgs("Validating project...", LogLevel.Verbose));
            await AnalyzeAction("StandaloneAnalyzerService.ValidateProject", () => workflowAnalyzer.ValidateProject(projectWorkItem));
            logEvent(new LogEventArgs("Finished validating project...", LogLevel.Verbose));
        }

        // Any message present at this point stops the run before analysis; those messages are
        // still returned through CheckAnalysisResult.
        if (_workflowAnalyzerCallback.GetAllAnalyzerMessages().Length > 0)
        {
            logEvent(new LogEventArgs("Project has validation errors...", LogLevel.Error));
            return AnalysisStatus.Finalized;
        }

        if (action.ShouldAnalyze())
        {
            logEvent(new LogEventArgs("Analyzing project...", LogLevel.Verbose));
            await AnalyzeAction("StandaloneAnalyzerService.AnalyzeProject", () => workflowAnalyzer.AnalyzeProject(projectWorkItem));
            logEvent(new LogEventArgs("Finished analyzing project...", LogLevel.Verbose));
        }

        return AnalysisStatus.Finalized;
    }

    /// <summary>
    /// Each action expects exactly one work item, and the reset comes first so that
    /// EnsureWorkCompleted waits for this action's signal and not one left by the previous action.
    /// </summary>
    private Task AnalyzeAction(string actionName, Func<Task<bool>> task)
    {
        return E2ETracing.Tracer.TraceActivity(actionName, AnalyzeAction);

        async Task AnalyzeAction(Activity activity)
        {
            _workflowAnalyzerCallback.ResetWorkCompleted();
            _workflowAnalyzerCallback.ExpectedWorkItems = 1;
            await task();
            await _workflowAnalyzerCallback.EnsureWorkCompleted();
        }
    }

    /// <summary>
    /// A legacy target framework gets the external-process session, which also receives the
    /// completion source; other frameworks get a local session built with the project directory,
    /// the assemblies and a language provider.
    /// </summary>
    private IAnalyzerFactory CreateAnalyzerSession(ILocalAnalyzerContext context, ProjectWorkItem projectWorkItem, AnalyzerAction action, string[] assemblies, string language) => UseExternalProcessAnalyzer(projectWorkItem.TargetFramework) ?
            new ExternalAnalyzerSession(_workflowAnalyzerCallback, _fileSystem, action,
                projectWorkItem, language, assemblies, _taskCompletionSource) :
            (IAnalyzerFactory)_localAnalyzerSessionFactory(_workflowAnalyzerCallback, projectWorkItem.Directory, assemblies, () => language, context);

    private IEnumerable<IAnalyzerMessage> CheckAnalysisResult(AnalysisStatus result)
    {
        if (result == AnalysisStatus.Exited)
        {
            throw new ApplicationException("The workflow analysis finished prematurely. Check the Event Viewer for possible issues.");
        }

        if (result == AnalysisStatus.TimedOut)
        {
            throw new TimeoutException($"The workflow analysis did not complete within the allotted time of {TimeoutInSeconds} seconds.");
        }

        return _workflowAnalyzerCallback.GetAllAnalyzerMessages();
    }

    /// <summary>
    /// Uses System.IO.FileInfo directly, so the existence check goes to the real disk rather than
    /// through the injected file system.
    /// </summary>
    private static FileInfo GetProjectJsonFileInfo(string projectJsonFilePath)
    {
        var projectJsonFileInfo = new FileInfo(projectJsonFilePath);
        if (!projectJsonFileInfo.Exists)
        {
            throw new ArgumentException($"{projectJsonFileInfo.FullName} does not exist.");
        }
        return projectJsonFileInfo;
    }

    private async Task ConfigWorkflowAnalyzer(IWorkflowAnalyzer workflowAnalyzer, string[] assemblies,
        string profileKey, RulesConfigSession rulesConfig, TargetFramework targetFramework,
        string projectDirectory)
    {
        if (rulesConfig.RulesConfigFilePath != null)
            await workflowAnalyzer.SetCustomRuleConfigFilePath(rulesConfig.RulesConfigFilePath);

        // Filters combine the governance rules config with the rule filters that apply to the
        // project profile.
        await workflowAnalyzer.SetRulesFilters(rulesConfig.GovernanceRulesConfig, AnalyzerService.GetApplicableRuleFilters(profileKey));
        // Assemblies go to the external analyzer only; the local session already received them
        // when it was created. The last argument tells whether base-configuration settings can be
        // loaded from the project directory.
        await workflowAnalyzer.LoadAssembliesAndConfiguration(
            UseExternalProcessAnalyzer(targetFramework) ? assemblies : Array.Empty<string>(),
            profileKey,
            _settingsLoader.CanLoad(projectDirectory, UiPath.Project.ProjectConfiguration.Base));
    }

    private static bool UseExternalProcessAnalyzer(TargetFramework targetFramework) => targetFramework == TargetFramework.Legacy;

    private static async Task SetupRules(IWorkflowAnalyzer workflowAnalyzer, string defaultTraceLevel)
    {
        // The level is parsed by name into System.Diagnostics.TraceLevel, so the default "Error"
        // becomes TraceLevel.Error; a string that does not parse leaves the rules unchanged.
        if (!string.IsNullOrEmpty(defaultTraceLevel) && Enum.TryParse<TraceLevel>(defaultTraceLevel, out var traceLevel))
        {
            await SetupRuleErrorLevel(workflowAnalyzer, traceLevel);
        }
    }

    /// <summary>
    /// Sets both the default and the current level on every rule, then sends the whole list back in
    /// a single UpdateRules call.
    /// </summary>
    private static async Task SetupRuleErrorLevel(IWorkflowAnalyzer workflowAnalyzer, TraceLevel defaultTraceLevel)
    {
        var rulesInOrder = await workflowAnalyzer.GetRules();

        foreach (var rule in rulesInOrder)
        {
            rule.DefaultErrorLevel = defaultTraceLevel;
            rule.ErrorLevel = defaultTraceLevel;
        }
        await workflowAnalyzer.UpdateRules(rulesInOrder);
    }

    /// <summary>
    /// Cancelling runs the registered callback, which sets TimedOut only if the completion source
    /// is still pending; if AnalyzeProjectInternal already disposed the source, the field is null
    /// and nothing happens.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (_isDisposed)
            return;
        _isDisposed = true;
        if (disposing)
        {
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource?.Dispose();
            _cancellationTokenSource = null;
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
internal static class Utils
{
    /// <summary>
    /// Metadata counts as analysis here, so it also gets rule setup and the analysis pass.
    /// </summary>
    public static bool ShouldAnalyze(this AnalyzerAction action) =>
        action.HasFlag(AnalyzerAction.Analyze)
        || action.HasFlag(AnalyzerAction.Metadata);
}
