using System.Xml;
using UiPath.WorkflowProcessor.Common.Interfaces;
using UiPath.WorkflowProcessor.Common.Preprocessing;

namespace UiPath.ActivityCompiler.Preprocessing
{
    /// <summary>
    /// A workflow file of the project, loaded by WorkflowDocumentPreprocessor: its XAML, its x:Class
    /// name and namespace, its arguments and where it lies in the project.
    /// </summary>
    public class WorkflowDocument : IWorkflowDocument
    {
        public string DocumentAbsolutePath { get; set; }

        public string DocumentPath { get; set; }

        public XmlDocument Document { get; set; }

        public IReadOnlyList<WorkflowArgument> Arguments { get; set; }

        public IDictionary<string, string> DocumentNamespaces { get; set; }

        public string ClassName { get; set; }

        public string ClassNamespace { get; set; }

        /// <summary>Whether the activity is shown to users of the library (IsPublic).</summary>
        public bool PublishActivity { get; set; } = true;

        public bool IsPublic => PublishActivity;

        public string Category { get; set; }

        public string RelativePath { get; set; }
    }
}
