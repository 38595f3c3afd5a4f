namespace UiPath.WorkflowProcessor.Common.Interfaces;

/// <summary>
/// A workflow as the compiler turns it into an activity class.
/// </summary>
public interface IWorkflow
{
    /// <summary>
    /// The class name from the workflow's x:Class.
    /// </summary>
    string ClassName { get; }

    /// <summary>
    /// The namespace from the workflow's x:Class.
    /// </summary>
    string ClassNamespace { get; }

    /// <summary>
    /// Whether the activity is shown to users of the library.
    /// </summary>
    bool IsPublic { get; }

    string Category { get; }

    /// <summary>
    /// The workflow file's path relative to the project folder.
    /// </summary>
    string RelativePath { get; }
}
