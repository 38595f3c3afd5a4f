/*
 * Event data carrying a project directory and, optionally, the workflow entry points the event
 * concerns. The base class keeps the given entry points, or wraps a single one in a one-element
 * array. The changed-workflows subclass adds a settable map of changed entry points, which each of
 * its constructors starts empty.
 */
using UiPath.Studio.CodedWorkflow.Shared.Interfaces;

namespace UiPath.Studio.CodedWorkflow.Shared.Models;

public class WorkflowsEventArgs
{
    /// <summary>
    /// Null when built from the directory-only constructor, so readers must check it before
    /// enumerating.
    /// </summary>
    public IEnumerable<IWorkflowEntrypoint>? EntryPoints { get; }
    public string ProjectDirectory { get; }

    public WorkflowsEventArgs(string projectDirectory)
    {
        ProjectDirectory = projectDirectory;
    }

    public WorkflowsEventArgs(IEnumerable<IWorkflowEntrypoint> entrypoint, string projectDirectory)
    {
        EntryPoints = entrypoint;
        ProjectDirectory = projectDirectory;
    }

    public WorkflowsEventArgs(IWorkflowEntrypoint entrypoint, string projectDirectory)
    {
        EntryPoints = new[] { entrypoint };
        ProjectDirectory = projectDirectory;
    }
}

public class WorkflowsChangedEventArgs : WorkflowsEventArgs
{
    public WorkflowsChangedEventArgs(string projectDirectory)
        : base(projectDirectory)
    {
        ChangedEntrypoints = new Dictionary<string, IWorkflowEntrypoint>();
    }

    public WorkflowsChangedEventArgs(IEnumerable<IWorkflowEntrypoint> entrypoint, string projectDirectory)
        : base(entrypoint, projectDirectory)
    {
        ChangedEntrypoints = new Dictionary<string, IWorkflowEntrypoint>();
    }

    public WorkflowsChangedEventArgs(IWorkflowEntrypoint entrypoint, string projectDirectory)
        : base(entrypoint, projectDirectory)
    {
        ChangedEntrypoints = new Dictionary<string, IWorkflowEntrypoint>();
    }

    public Dictionary<string, IWorkflowEntrypoint> ChangedEntrypoints { get; set; }
}
