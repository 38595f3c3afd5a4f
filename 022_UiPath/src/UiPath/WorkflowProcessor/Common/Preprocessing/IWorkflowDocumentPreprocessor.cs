/*
 * Declares a single operation that loads a XAML file path into an IWorkflowDocument, given a
 * logging scope and a whitespace-preservation flag.
 */
using UiPath.WorkflowProcessor.Common.Interfaces;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.WorkflowProcessor.Common.Preprocessing
{
    public interface IWorkflowDocumentPreprocessor
    {
        IWorkflowDocument Load(ILoggingScope scope, string xamlFilePath, bool preserveWhitespace);
    }
}
