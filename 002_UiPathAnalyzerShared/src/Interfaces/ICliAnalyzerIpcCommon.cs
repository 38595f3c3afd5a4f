using UiPath.Analyzer.Shared.Args;
using UiPath.Analyzer.Shared.Governance.Models;

namespace UiPath.Analyzer.Shared.Interfaces;

public interface ICliAnalyzerIpcCommon
{
    Task<bool> AnalyzeFiles(ProjectWorkItem args);
    Task<bool> AnalyzeProject(ProjectWorkItem args);
    Task<bool> AnalyzeProjectDefinition(ProjectWorkItem args);
    Task<bool> CancelAll();


    /// <summary>
    /// Starts the analyzer worker process which handles analysis requests.
    /// </summary>
    /// <param name="configFilePath">The path to the file storing analyzer config.</param>
    /// <returns>True if the config has changed, otherwise false.</returns>
    Task<bool> StartAnalyzerProcess(string configFilePath);
    
    /// <summary>
    /// Loads assemblies from the project's dependencies.
    /// </summary>
    /// <returns>True if loading was successful, otherwise false.</returns>
    Task<bool> LoadAssembliesAndSetRuleFilters(string projectFolder, GovernanceRulesConfig rulesConfig, string additionalRulesFolder = null, string targetFramework = null);
    
    Task<bool> Shutdown();
}
