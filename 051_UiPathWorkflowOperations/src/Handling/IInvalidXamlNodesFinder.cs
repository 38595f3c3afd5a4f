namespace UiPath.Workflow.Operations.Handling
{
    /// <summary>
    /// Finds the nodes of a workflow file that no longer load. The packager registers it
    /// (ProjectPackager ServiceRegistry); no job of the packager calls it.
    /// </summary>
    public interface IInvalidXamlNodesFinder
    {
    }
}
