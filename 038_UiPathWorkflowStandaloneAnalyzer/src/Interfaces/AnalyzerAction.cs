using System;

namespace UiPath.Workflow.StandaloneAnalyzer.Interfaces
{
    /// <summary>
    /// What the analysis is asked for; Metadata runs the rules too.
    /// </summary>
    [Flags]
    public enum AnalyzerAction
    {
        None = 0,
        Analyze = 1,
        Validate = 2,
        Metadata = 4
    }
}
