using UiPath.WorkflowProcessor.Common.Interfaces;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.WorkflowProcessor.Common.Preprocessing
{
    /// <summary>
    /// Contract for loading a XAML workflow file into a workflow document.
    /// </summary>
    internal interface IWorkflowDocumentPreprocessor
    {
        IWorkflowDocument Load(LoggingScope scope, string xamlFilePath);
    }
}
