/*
 * Loads the XAML file at a path into a WorkflowDocument, logging through the given scope.
 */
using System.Activities.Expressions;
using System.Activities.Presentation;
using System.Activities.XamlIntegration;
using System.Xaml;
using UiPath.ActivityCompiler.Logging;
using UiPath.ActivityCompiler.Utils;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.ActivityCompiler.Preprocessing
{
    public interface IWorkflowDocumentPreprocessor
    {
        WorkflowDocument Load(LoggingScope scope, string xamlFilePath);
    }
}
