/*
 * Extends the category governance service with read-only flags for config presence and
 * editability, the current rules config, and a profile key setter.
 */
using UiPath.Analyzer.Shared.Governance.Models;
using UiPath.Studio.Governance.Services;

namespace UiPath.Analyzer.Shared.Governance.Services;

public interface IAnalyzerGovernanceService : ICategoryGovernanceService
{
    bool HasConfig { get; }
    bool IsEditable { get; }
    GovernanceRulesConfig RulesConfig { get; }
    
    void SetProfileKey(string profileKey);
}
