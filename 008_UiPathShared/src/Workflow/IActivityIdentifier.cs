namespace UiPath.Shared.Workflow
{
    /// <summary>
    /// Something that points at one activity of a workflow, by its runtime id and its IdRef.
    /// </summary>
    public interface IActivityIdentifier
    {
        string ActivityId { get; }

        string ActivityIdRef { get; }
    }
}
