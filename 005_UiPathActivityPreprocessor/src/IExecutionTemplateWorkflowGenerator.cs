using System.Collections.Generic;
using UiPath.ActivityPreprocessor.Options;
using UiPath.WorkflowProcessor.Common.Logging;

namespace UiPath.ActivityPreprocessor
{
    /// <summary>
    /// Contract for a worflow generator for execution templates.
    /// </summary>
    public interface IExecutionTemplateWorkflowGenerator
    {
        /// <summary>
        /// Generate a workflow using a document merge request.
        /// </summary>
        /// <param name="scope">Referenced logging scope.</param>
        /// <param name="projectDirectory">Directory of the Studio project.</param>
        /// <param name="documentMergeRequests">Requested document merge operation.</param>
        void Generate(LoggingScope scope, string projectDirectory, ICollection<DocumentTemplateMergeRequest> documentMergeRequests);
    }
}
