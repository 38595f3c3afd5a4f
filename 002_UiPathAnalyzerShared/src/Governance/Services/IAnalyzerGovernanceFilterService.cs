/*
 * Declares a filter contract with separate Accept overloads for rule entries and for counter
 * entries.
 */
using UiPath.Analyzer.Shared.Governance.Models;
using UiPath.Studio.Governance.Services;

namespace UiPath.Analyzer.Shared.Governance.Services
{
    public interface IAnalyzerGovernanceFilterService
    {
        void Accept(IRuleEntry item);
        void Accept(ICounterEntry item);
    }
}
