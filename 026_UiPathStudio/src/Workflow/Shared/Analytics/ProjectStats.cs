/*
 * Per-workflow statistics keyed by string in Info, which starts as an empty dictionary. Each entry
 * records a XAML kind, a workflow kind and an optional count, and both kinds default to Unknown
 * (0).
 */
using System.Collections.Generic;

namespace UiPath.Studio.Workflow.Shared.Analytics;

public class ProjectStats
{
    public Dictionary<string, WorkflowStats> Info { get; set; } = new ();
}

public struct WorkflowStats
{
    public XamlTypeInfo XamlType { get; set; }

    public WorkflowTypeInfo WorkflowType { get; set; }

    public int? Count { get; set; }
}

public enum WorkflowTypeInfo
{
    Unknown = 0,
    Sequence = 1,
    Flowchart = 2,
    Statemachine = 3
}

public enum XamlTypeInfo
{
    Unknown = 0,
    Workflow = 1,
    Trigger = 2,
    TestCase = 3
}
