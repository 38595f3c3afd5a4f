/*
 * Base for rules config sessions. It holds the rules file path, the default trace level and the
 * governance config. It runs the standard dispose pattern, so OnDispose, the hook for subclasses,
 * runs at most once.
 */
using System;
using UiPath.Analyzer.Shared.Governance.Models;

namespace UiPath.Workflow.StandaloneAnalyzer;

internal abstract class RulesConfigSession : IDisposable
{
    private bool _disposedValue = false;

    protected RulesConfigSession(string rulesConfigFilePath)
    {
        RulesConfigFilePath = rulesConfigFilePath;
    }


    public string RulesConfigFilePath { get; }

    public string DefaultTraceLevel { get; set; }

    public GovernanceRulesConfig GovernanceRulesConfig { get; set; }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (!_disposedValue)
        {
            if (disposing)
            {
                OnDispose();
            }

            // Set even when disposing is false, so any later Dispose call does nothing.
            _disposedValue = true;
        }
    }

    protected virtual void OnDispose()
    {

    }
}
