namespace UiPath.Studio.Contracts
{
    /// <summary>
    /// A workflow file in the project tree; ignored ones are left out of the project's workflows.
    /// </summary>
    public interface IWorkflowFileProjectItem : IIgnorableProjectItem
    {
    }
}
