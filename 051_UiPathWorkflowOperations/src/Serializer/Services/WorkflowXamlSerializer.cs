using System.Activities;
using System.Activities.XamlIntegration;
using System.Xaml;

namespace UiPath.Workflow.Operations.Serializer.Services
{
    /// <summary>
    /// Loads a workflow file through the builder reader of <see cref="ActivityXamlServices"/> and
    /// saves a builder with <see cref="XamlServices"/>.
    /// </summary>
    public sealed class WorkflowXamlSerializer : IWorkflowXamlReader, IWorkflowXamlWriter
    {
        public ActivityBuilder LoadFromFile(string filePath)
        {
            using var xamlReader = new XamlXmlReader(filePath);
            using var builderReader = ActivityXamlServices.CreateBuilderReader(xamlReader, xamlReader.SchemaContext);
            return (ActivityBuilder)XamlServices.Load(builderReader);
        }

        public void SaveToFile(string filePath, ActivityBuilder activityBuilder)
        {
            using var xamlWriter = new XamlXmlWriter(File.Create(filePath), new XamlSchemaContext());
            XamlServices.Save(xamlWriter, activityBuilder);
        }
    }
}
