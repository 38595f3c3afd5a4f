namespace UiPath.Studio.DataBaseServer.Shared.Models.Workflow.Activity.Interfaces;

/// <summary>
/// A member of an activity as the database models it: its name as declared in the workflow.
/// </summary>
public interface IMemberModelInternal
{
    string Name { get; }
}
