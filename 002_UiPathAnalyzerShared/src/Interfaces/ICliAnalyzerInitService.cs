/*
 * Adds initialization, with an optional rules config path, to the state-waiting contract.
 */
namespace UiPath.Analyzer.Shared.Interfaces;

public interface ICliAnalyzerInitService : IAnalyzerStateService
{
    Task<bool> Initialize(string rulesConfigPath = null);
}
