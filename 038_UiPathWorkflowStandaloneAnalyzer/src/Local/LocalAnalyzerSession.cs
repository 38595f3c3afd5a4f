/*
 * Builds an in-process WorkflowAnalyzer on request, after switching the UI culture to the run's
 * language, and shuts it down from either dispose method. Nothing is created until
 * CreateWorkflowAnalyzer runs, so disposing before that does nothing.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using UiPath.Analyzer.Shared;
using UiPath.Analyzer.Shared.Interfaces;
using UiPath.Analyzer.Shared.Service;
using UiPath.Studio.Analyzer;
using UiPath.Studio.Workflow.Shared.Validation;

namespace UiPath.Workflow.StandaloneAnalyzer.Local;

/// <summary>
/// Runs the analyzer in this process, on the assemblies of the project's load context.
/// </summary>
internal sealed class LocalAnalyzerSession : IAnalyzerFactory
{
    private readonly IWorkflowAnalyzerCallback _callback;
    private readonly Func<string> _language;
    private readonly Func<IRuleLoader> _ruleLoaderFactory;
    private readonly ILightValidationService _lightValidationService;
    private WorkflowAnalyzer _workflowAnalyzer;

    /// <summary>
    /// Takes the constructor's first five parameters; the rule loader factory and the validation
    /// service are not among them.
    /// </summary>
    public delegate LocalAnalyzerSession Factory(IWorkflowAnalyzerCallback callback, string projectDirectory, string[] assemblies,
        Func<string> language, ILocalAnalyzerContext context);

    public LocalAnalyzerSession(IWorkflowAnalyzerCallback callback, string projectDirectory, string[] assemblies,
        Func<string> language, ILocalAnalyzerContext context, Func<IRuleLoader> ruleLoaderFactory, ILightValidationService lightValidationService)
    {
        _callback = callback;
        _language = language;
        _ruleLoaderFactory = ruleLoaderFactory;
        _lightValidationService = lightValidationService;
    }

    public Task<IWorkflowAnalyzer> CreateWorkflowAnalyzer()
    {
        // The rules' names and messages come in the language of the run.
        var language = _language?.Invoke();
        if (!string.IsNullOrEmpty(language))
        {
            // Sets the culture for the calling thread; a name GetCultureInfo does not know throws
            // CultureNotFoundException.
            CultureInfo.CurrentUICulture = CultureInfo.GetCultureInfo(language);
        }

        // Each call asks the factory for a new rule loader and replaces the field, so only the
        // latest analyzer is shut down on dispose.
        _workflowAnalyzer = new WorkflowAnalyzer(_ruleLoaderFactory(), _callback, _lightValidationService);
        return Task.FromResult<IWorkflowAnalyzer>(_workflowAnalyzer);
    }

    public async ValueTask DisposeAsync()
    {
        await (_workflowAnalyzer?.Shutdown() ?? Task.CompletedTask);
    }

    public void Dispose()
    {
        // Does not wait for the shutdown task to finish.
        _workflowAnalyzer?.Shutdown();
    }
}
