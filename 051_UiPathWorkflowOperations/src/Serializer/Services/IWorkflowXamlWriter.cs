using System.Activities;

namespace UiPath.Workflow.Operations.Serializer.Services
{
    /// <summary>Writes an <see cref="ActivityBuilder"/> back to a workflow file.</summary>
    public interface IWorkflowXamlWriter
    {
        void SaveToFile(string filePath, ActivityBuilder activityBuilder);
    }
}
