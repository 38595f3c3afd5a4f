/*
 * Wraps an IWorkflowAnalyzer proxy obtained from IAnalyzerFactory and exposes configuration and
 * analysis calls that do nothing or return defaults when no analyzer exists. Each analysis runs
 * through AnalyzerInternal. It announces the job, arms a TaskCompletionSource, starts the work,
 * then waits until the callback's WorkCompletedHandler or CancelAll completes it. It returns the
 * validity the callback reported. Rule filters depend on the profile key, and
 * InitializeWorkflowAnalyzer or RestartWorkflowAnalyzerProxy must succeed before the other calls
 * act.
 */
using System.Diagnostics;
using System.IO.Abstractions;
using UiPath.Analyzer.Shared.Args;
using UiPath.Analyzer.Shared.Governance.Models;
using UiPath.Analyzer.Shared.Models;
using UiPath.Shared;
using UiPath.Studio.Contracts.Profile;

namespace UiPath.Analyzer.Shared.Service;

public sealed class AnalyzerService : IAnalyzerService
{
    /// <summary>
    /// Recreated for each analysis and completed at most once by NotifyWorkCompleted.
    /// </summary>
    private TaskCompletionSource<bool> _workCompletedTask;
    private readonly IAnalyzerFactory _analyzerFactory;
    private readonly IStudioAnalyzerCallback _studioAnalyzerCallback;
    private readonly IProfile _profile;
    private readonly IFileSystem _fileSystem;
    /// <summary>
    /// Reset to true at the start of each analysis, then overwritten by OnWorkCompleted with the
    /// callback's result.
    /// </summary>
    private bool _isValid;
    private IWorkflowAnalyzer _workflowAnalyzer;

    public AnalyzerService(IAnalyzerFactory analyzerFactory,
        IStudioAnalyzerCallback studioAnalyzerCallback,
        IProfile profile,
        IFileSystem fileSystem)
    {
        _analyzerFactory = analyzerFactory;
        _studioAnalyzerCallback = studioAnalyzerCallback;
        _profile = profile;
        _fileSystem = fileSystem;
        _studioAnalyzerCallback.WorkCompletedHandler += OnWorkCompleted;
    }

    public bool IsInitialized => _workflowAnalyzer != null;

    public static List<string> GetApplicableRuleFilters(string profileKey)
    {
        // Example: "Business" yields only BusinessRule, while any other key, null included, yields
        // all three filters.
        return profileKey == "Business"
            ? new List<string> {"BusinessRule"}
            : new List<string> {"BusinessRule", "DevelopmentRule", "TestAutomationRule"};
    }

    public async Task Shutdown()
    {
        await _analyzerFactory.DisposeAsync();
        // Unsubscribing stops the callback from invoking OnWorkCompleted on this service after
        // shutdown.
        _studioAnalyzerCallback.WorkCompletedHandler -= OnWorkCompleted;
    }

    public async Task<bool> InitializeWorkflowAnalyzer(string configFilePath = null)
    {
        try
        {
            _workflowAnalyzer = await _analyzerFactory.CreateWorkflowAnalyzer();
            if (!string.IsNullOrWhiteSpace(configFilePath))
            {
                await _workflowAnalyzer.SetCustomRuleConfigFilePath(configFilePath);
            }
        }
        catch (Exception e)
        {
            // Failures are only traced. If creation threw, the field keeps its previous value. If
            // creation succeeded but setting the config path threw, the method still returns true.
            e.Trace();
        }

        return _workflowAnalyzer != null;
    }

    public async Task<bool> RestartWorkflowAnalyzerProxy()
    {
        try
        {
            Trace.TraceInformation("Restarting analyzer");
            _workflowAnalyzer = await _analyzerFactory.CreateWorkflowAnalyzer();
        }
        catch (Exception e)
        {
            e.Trace();
            // Unlike initialization, a failed restart clears the analyzer, so later calls become
            // no-ops.
            _workflowAnalyzer = null;
        }

        return _workflowAnalyzer != null;
    }

    public async Task CancelAll()
    {
        if (_workflowAnalyzer != null)
        {
            await _workflowAnalyzer.CancelAll();
        }

        // Completes any pending wait so an in-flight Analyze call returns, even when there is no
        // analyzer.
        NotifyWorkCompleted();
    }

    public async Task LoadAssembliesAndSetRuleFilters(string projectFolder, string[] paths,
        GovernanceRulesConfig rulesConfig)
    {
        // Reads the field once so a concurrent restart cannot swap the analyzer between the
        // awaited steps below.
        var analyzer = _workflowAnalyzer;
        if (analyzer == null)
        {
            return;
        }

        var ruleFilters = GetApplicableRuleFilters(_profile.ProfileKey);
        await analyzer.SetRulesFilters(rulesConfig, ruleFilters);
        await analyzer.LoadAssembliesAndConfiguration(paths, _profile.ProfileKey, true);
        await analyzer.SaveRules();
    }

    public async Task SetAdditionalRuleFolder(string additionalRuleFolder,
        string targetFrameworkSubfolder = null,
        string fileFilter = null)
    {
        if (string.IsNullOrWhiteSpace(additionalRuleFolder))
        {
            return;
        }

        var analyzer = _workflowAnalyzer;
        if (analyzer == null)
        {
            return;
        }

        // Uses the target framework subfolder only when it exists on disk, otherwise the folder
        // itself.
        await analyzer.SetAdditionalRuleFolder(
            CustomRuleFolderHandler.GetCustomRuleFolder(_fileSystem, additionalRuleFolder, targetFrameworkSubfolder),
            fileFilter);
    }

    public async Task UpdateRuleFilters(GovernanceRulesConfig rulesConfig)
    {
        var analyzer = _workflowAnalyzer;
        if (analyzer == null)
        {
            return;
        }

        var ruleFilters = GetApplicableRuleFilters(_profile.ProfileKey);
        await analyzer.SetRulesFilters(rulesConfig, ruleFilters);
        // Unlike LoadAssembliesAndSetRuleFilters, new filters take effect by reloading
        // configuration, without loading assemblies or saving.
        await analyzer.ReloadConfiguration();
    }

    public Task<IReadOnlyCollection<ConfigurationEntry>> GetRules()
    {
        try
        {
            // The catch only covers synchronous throws, so a task that faults later propagates to
            // the caller's await.
            return _workflowAnalyzer?.GetRules() ??
                   Task.FromResult<IReadOnlyCollection<ConfigurationEntry>>(Array.Empty<ConfigurationEntry>());
        }
        catch (Exception e)
        {
            e.Trace();
            return Task.FromResult<IReadOnlyCollection<ConfigurationEntry>>(new List<ConfigurationEntry>());
        }
    }

    public Task UpdateRules(IReadOnlyCollection<ConfigurationEntry> entries)
    {
        try
        {
            return _workflowAnalyzer?.UpdateRules(entries) ?? Task.CompletedTask;
        }
        catch (Exception e)
        {
            e.Trace();
            return Task.CompletedTask;
        }
    }

    public Task SaveRules()
    {
        try
        {
            return _workflowAnalyzer?.SaveRules() ?? Task.CompletedTask;
        }
        catch (Exception e)
        {
            e.Trace();
            return Task.CompletedTask;
        }
    }

    private async Task FinishWork()
    {
        try
        {
            // With no registered completion source there is nothing to wait for.
            await (_workCompletedTask?.Task ?? Task.CompletedTask);
        }
        catch (Exception e)
        {
            e.Trace();
        }
    }

    private void OnWorkCompleted(object sender, AnalyzerEventArgs e)
    {
        _isValid = e.IsValid;
        NotifyWorkCompleted();
    }

    private void NotifyWorkCompleted()
    {
        // The IsCompleted == false test is false for a null source, so a signal with no pending
        // analysis is ignored. It also keeps a second signal from calling SetResult twice.
        if (_workCompletedTask?.Task.IsCompleted == false)
        {
            _workCompletedTask.SetResult(true);
        }
    }

    private void RegisterAwaitTask()
    {
        _workCompletedTask = new TaskCompletionSource<bool>();
    }

    public Task ReloadConfiguration()
    {
        return _workflowAnalyzer?.ReloadConfiguration() ?? Task.CompletedTask;
    }

    public async Task<bool> AnalyzeFiles(ProjectWorkItem args)
    {
        return await Analyze(analyzer => analyzer.AnalyzeFiles(args), args);
    }

    public async Task<bool> AnalyzeProject(ProjectWorkItem args)
    {
        return await Analyze(analyzer => analyzer.AnalyzeProject(args), args);
    }

    public async Task<bool> AnalyzeProjectDefinition(ProjectWorkItem args)
    {
        return await Analyze(analyzer => analyzer.AnalyzeProjectDefinition(args), args);
    }

    public Task<bool> NotifyConfigurationChanged()
    {
        return _workflowAnalyzer == null ? Task.FromResult(false) : _workflowAnalyzer.NotifyConfigurationChanged();
    }

    private async Task<bool> Analyze<T>(Func<IWorkflowAnalyzer, Task> func, T args)
    {
        CheckAnalyzeArgs(args);
        return await AnalyzerInternal(func);
    }

    private static void CheckAnalyzeArgs<T>(T args)
    {
        if (args == null)
        {
            throw new ArgumentNullException(nameof(args));
        }
    }

    private async Task<bool> AnalyzerInternal(Func<IWorkflowAnalyzer, Task> func)
    {
        var analyzer = _workflowAnalyzer;
        if (analyzer == null)
        {
            return false;
        }

        // The completion source is armed before the work starts, so a completion event raised
        // while func runs finds it and ends the wait.
        _isValid = true;
        await _studioAnalyzerCallback.OnJobStarted();
        RegisterAwaitTask();
        await func.Invoke(analyzer);
        await FinishWork();
        // False when no analyzer exists or when the callback reported the result as not valid.
        return _isValid;
    }
}
