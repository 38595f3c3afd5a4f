/*
 * Turns execution template merge requests into document merge requests. It loads the workflow and
 * template documents through the preprocessor under one logging scope and stamps each request with
 * the factory's expression language. Templates are cached per factory, so requests that share a
 * template path load it only once.
 */
using System.Collections.Generic;
using UiPath.Project;
using UiPath.Project.ProjectData.Metadata;
using UiPath.Studio.Workflow.Shared.ExecutionTemplates;
using UiPath.WorkflowProcessor.Common.Interfaces;
using UiPath.WorkflowProcessor.Common.Logging;
using UiPath.WorkflowProcessor.Common.Preprocessing;

namespace UiPath.ActivityPreprocessor.Options;

public sealed class DocumentTemplateMergeRequestFactory
{
    private readonly ILoggingScope _loggingScope;
    private readonly ExpressionLanguage _expressionLanguage;
    private readonly IWorkflowDocumentPreprocessor _workflowDocumentPreprocessor;
    /// <summary>
    /// Keyed by the exact template path string with the default case-sensitive comparer, so two
    /// spellings of the same path load the template twice.
    /// </summary>
    private Dictionary<string, IWorkflowDocument> _templateDict = new();

    public DocumentTemplateMergeRequestFactory(ExpressionLanguage expressionLanguage, IWorkflowDocumentPreprocessor workflowDocumentPreprocessor, ILoggingScope loggingScope)
    {
        _expressionLanguage = expressionLanguage;
        _workflowDocumentPreprocessor = workflowDocumentPreprocessor;
        _loggingScope = loggingScope;
    }

    public DocumentTemplateMergeRequest Create(ExecutionTemplateMergeRequest s)
    {
        var documentMergeRequest = new DocumentTemplateMergeRequest
        {
            TemplatePath = s.TemplatePath,
            Type = s.Type,
            OutputPath = s.OutputPath,
            ExpressionLanguage = _expressionLanguage,
            InvokeIsolated = s.InvokeIsolated
        };
        // Without a workflow path, Workflow stays null.
        if (s.WorkflowPath != null)
        {
            documentMergeRequest.Workflow = _workflowDocumentPreprocessor.Load(_loggingScope, s.WorkflowPath, true);
        }

        // Every template but Api is loaded as a document. An Api template is a compiled type named
        // by TemplatePath, so it leaves Template null.
        if (s.Type is not ExecutionTemplateType.Api)
        {
            if (s.TemplatePath != null)
            {
                if (!_templateDict.TryGetValue(s.TemplatePath, out var template))
                {
                    template = _workflowDocumentPreprocessor.Load(_loggingScope, s.TemplatePath, true);
                    _templateDict[s.TemplatePath] = template;
                }
                documentMergeRequest.Template = template;
            }
        }
        return documentMergeRequest;
    }
}
