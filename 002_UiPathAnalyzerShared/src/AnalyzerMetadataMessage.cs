/*
 * Carries a metadata payload through the same IAnalyzerMessage channel as findings, keyed by id,
 * name and MetadataType, with ErrorSeverity defaulting to Verbose.
 */
using System.Diagnostics;
using UiPath.Analyzer.Shared.Interfaces;
using UiPath.Studio.Activities.Api.Analyzer.Rules;

namespace UiPath.Analyzer.Shared;

public sealed class AnalyzerMetadataMessage : IAnalyzerMessage
{
    public string MetadataId { get; set; }

    public string MetadataName { get; set; }
        
    public MetadataType MetadataType { get; set; }

    public string Metadata { get; set; }

    // This is not used for static metadata fetching
    public TraceLevel ErrorSeverity { get; set; } = TraceLevel.Verbose;
}
