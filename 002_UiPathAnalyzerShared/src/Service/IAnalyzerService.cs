/*
 * Declares the analyzer service contract. It covers initializing or restarting the workflow
 * analyzer and loading assemblies with rule filters. It also covers analyzing project work items,
 * managing rules and configuration, and cancelling or shutting down.
 */
using UiPath.Analyzer.Shared.Args;
using UiPath.Analyzer.Shared.Governance.Models;

namespace UiPath.Analyzer.Shared.Service;
public interface IAnalyzerService
{
    bool IsInitialized { get; }
    Task<bool> AnalyzeFiles(ProjectWorkItem args);
    Task<bool> AnalyzeProject(ProjectWorkItem args);
    Task<bool> AnalyzeProjectDefinition(ProjectWorkItem args);
    Task Shutdown();
    Task LoadAssembliesAndSetRuleFilters(string projectFolder, string[] paths, GovernanceRulesConfig rulesConfig);
    Task UpdateRuleFilters(GovernanceRulesConfig rulesConfig);
    Task<IReadOnlyCollection<ConfigurationEntry>> GetRules();
    Task UpdateRules(IReadOnlyCollection<ConfigurationEntry> entries);
    Task SaveRules();
    Task<bool> NotifyConfigurationChanged();
    /// <summary>
    /// The config file path defaults to null when omitted.
    /// </summary>
    Task<bool> InitializeWorkflowAnalyzer(string configFilePath = null);
    Task<bool> RestartWorkflowAnalyzerProxy();
    Task CancelAll();
    Task ReloadConfiguration();
    /// <summary>
    /// The target framework subfolder and file filter are optional and default to null.
    /// </summary>
    Task SetAdditionalRuleFolder(string additionalRuleFolder, string targetFrameworkSubfolder = null, string fileFilter = null);
}
