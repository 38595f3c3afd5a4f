/*
 * Settable description of one merge: the source workflow, the template path and type, where the
 * merged output goes, and whether the workflow is invoked isolated.
 */
using UiPath.Project.ProjectData.Metadata;

namespace UiPath.Studio.Workflow.Shared.ExecutionTemplates;

public sealed class ExecutionTemplateMergeRequest
{
    public string TemplatePath { get; set; }
    public ExecutionTemplateType Type { get; set; }
    public string WorkflowPath { get; set; }
    public string OutputPath { get; set; }
    public bool InvokeIsolated { get; set; }

    public ExecutionTemplateMergeRequest()
    {
    }

    /// <summary>
    /// Parameter order differs from property order: the workflow path comes first and the template
    /// path second.
    /// </summary>
    public ExecutionTemplateMergeRequest(string workflowPath, string templatePath, ExecutionTemplateType type, string outputPath, bool invokeIsolated)
    {
        WorkflowPath = workflowPath;
        TemplatePath = templatePath;
        Type = type;
        OutputPath = outputPath;
        InvokeIsolated = invokeIsolated;
    }
}
