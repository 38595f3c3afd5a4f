/*
 * Holds one analyzer finding: the rule and error code that raised it, its description, severity,
 * recommendation and documentation link, and where it was found, either as a workflow file with
 * activity and display names or, for package rules, as an AnalyzerItem.
 */
using System.Diagnostics;
using UiPath.Analyzer.Shared.Interfaces;
using UiPath.Shared.Workflow;

namespace UiPath.Analyzer.Shared;

public sealed class AnalyzerMessage : IAnalyzerMessage
{
    public string ErrorCode { get; set; }

    public string Description { get; set; }

    public string RuleName { get; set; }
 
    // Absolute path only
    public string FilePath { get; set; }
    public CompositeActivityId ActivityId { get; set; }
    
    public string ActivityDisplayName { get; set; }
    
    public string WorkflowDisplayName { get; set; }
    
    //used for package rules
    public AnalyzerItem Item { get; set; }
    
    public TraceLevel ErrorSeverity { get; set; }

    public string Recommendation { get; set; }

    public string DocumentationLink { get; set; }
}
