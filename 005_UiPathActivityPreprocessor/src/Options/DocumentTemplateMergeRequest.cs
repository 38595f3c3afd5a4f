/*
 * One workflow-to-template merge. It holds the loaded workflow and template documents, expression
 * language, template type, output path and isolation flag, and DocumentTemplateMergeRequestFactory
 * fills it in.
 */
using UiPath.Project;
using UiPath.Project.ProjectData.Metadata;
using UiPath.WorkflowProcessor.Common.Interfaces;

namespace UiPath.ActivityPreprocessor.Options;

public sealed class DocumentTemplateMergeRequest
{
    public IWorkflowDocument? Workflow { get; set; }

    public ExpressionLanguage ExpressionLanguage { get; set; }

    public IWorkflowDocument? Template { get; set; }

    public string? TemplatePath { get; set; }
    
    public ExecutionTemplateType Type { get; set; }
    
    public string OutputPath { get; set; } = null!;

    public bool InvokeIsolated { get; set; }
}
