namespace UiPath.Workflow.StandaloneAnalyzer;

/// <summary>
/// How an analysis run ended: it finished, the analyzer went away first, or it ran out of time.
/// </summary>
internal enum AnalysisStatus
{
    Finalized,
    Exited,
    TimedOut
}
