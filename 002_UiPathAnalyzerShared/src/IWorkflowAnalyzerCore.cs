/*
 * Declares the core analyzer contract. Callers configure rule sources and rule filters, and run
 * analysis or validation on a project work item. They can also read, update and save rules, and
 * cancel pending work.
 */
using UiPath.Analyzer.Shared.Args;
using UiPath.Analyzer.Shared.Governance.Models;

namespace UiPath.Analyzer.Shared;

public interface IWorkflowAnalyzerCore
{
    /// <summary>
    /// The file filter is optional and defaults to null when omitted.
    /// </summary>
    Task SetAdditionalRuleFolder(string additionalRuleFolder, string fileFilter = default);

    Task SetCustomRuleConfigFilePath(string configFilePath);
    Task SetRulesFilters(GovernanceRulesConfig rulesConfig, List<string> ruleFilters);
    Task<bool> AnalyzeProjectDefinition(ProjectWorkItem projectWorkItem);
    Task<bool> AnalyzeProject(ProjectWorkItem projectWorkItem);
    Task<bool> AnalyzeFiles(ProjectWorkItem projectWorkItem);
    Task<bool> ValidateProject(ProjectWorkItem projectWorkItem);
    Task UpdateRules(IReadOnlyCollection<ConfigurationEntry> entries);
    Task SaveRules();

    Task<IReadOnlyCollection<ConfigurationEntry>> GetRules();
    Task CancelAll();
    Task<bool> NotifyConfigurationChanged();
}
