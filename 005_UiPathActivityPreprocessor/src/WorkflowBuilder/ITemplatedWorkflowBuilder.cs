using UiPath.ActivityPreprocessor.Options;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.ActivityPreprocessor.WorkflowBuilder
{
    /// <summary>
    /// Contract for a workflow builder.
    /// </summary>
    public interface ITemplatedWorkflowBuilder
    {
        /// <summary>
        /// Generate a workflow based on execution template.
        /// </summary>
        /// <param name="loggingScope">Referenced logging scope.</param>
        /// <param name="projectDirectory">Path to the Studio project.</param>
        /// <param name="mergeRequest">Document merge options.</param>
        void GenerateWorkflowFromExecutionTemplate(ILoggingScope loggingScope, string projectDirectory, DocumentTemplateMergeRequest mergeRequest);
    }
}
