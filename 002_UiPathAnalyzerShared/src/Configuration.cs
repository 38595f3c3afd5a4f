/*
 * Contracts for rule and counter settings: both hold an enabled flag and parameters, only rules
 * carry a severity, and only a rule's id can be set.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace UiPath.Analyzer.Shared
{
    public interface IRuleEntry
    {
        string RuleId { get; set; }
        bool? IsEnabled { get; set; }
        List<ParameterEntry> Parameters { get; set; }
        TraceLevel? ErrorLevel { get; set; }
    }
    public interface ICounterEntry
    {
        string CounterId { get; }
        bool? IsEnabled { get; set; }
        List<ParameterEntry> Parameters { get; set; }
    }
}
