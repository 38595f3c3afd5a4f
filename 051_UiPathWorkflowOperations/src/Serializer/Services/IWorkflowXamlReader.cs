using System.Activities;

namespace UiPath.Workflow.Operations.Serializer.Services
{
    /// <summary>Reads a workflow file as an <see cref="ActivityBuilder"/>.</summary>
    public interface IWorkflowXamlReader
    {
        ActivityBuilder LoadFromFile(string filePath);
    }
}
