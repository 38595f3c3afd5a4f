namespace UiPath.Project
{
    /// <summary>
    /// A workflow project whose output is a library package.
    /// </summary>
    public interface IWorkflowLibraryProject : IWorkflowProject
    {
    }
}
