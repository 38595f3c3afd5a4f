/*
 * Describes merging one workflow with an execution template, as a mutable holder with no
 * validation.
 */
using UiPath.Project.ProjectData.Metadata;

namespace UiPath.ActivityPreprocessor.Options
{
    public sealed class ExecutionTemplateMergeRequest
    {
        /// <summary>
        /// Leaves every property at its default, so callers fill them afterwards, for example with
        /// an object initializer.
        /// </summary>
        public ExecutionTemplateMergeRequest() { }

        /// <summary>
        /// Assigns each argument to its matching property; workflow path comes first here, unlike
        /// the property declaration order.
        /// </summary>
        public ExecutionTemplateMergeRequest(
            string workflowPath,
            string templatePath,
            ExecutionTemplateType type,
            string outputPath,
            bool invokeIsolated) 
        {
            WorkflowPath = workflowPath;
            TemplatePath = templatePath;
            Type = type;
            OutputPath = outputPath;
            InvokeIsolated = invokeIsolated;
        }
        
        public string TemplatePath { get; set; }
        public ExecutionTemplateType Type { get; set; }
        public string WorkflowPath { get; set; }
        public string OutputPath { get; set; }
        public bool InvokeIsolated { get; set; }
    }
}
