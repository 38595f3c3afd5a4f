/*
 * Merges workflows into execution templates. Each merge request runs inside one XAML generation
 * logging step, and each one gets its own template-generator scope before the templated workflow
 * builder writes the output. Requests are handled one at a time, in collection order.
 */
using UiPath.ActivityPreprocessor.WorkflowBuilder;
using UiPath.WorkflowProcessor.Common.Logging;
using System.Collections.Generic;
using UiPath.ActivityPreprocessor.Logging;
using UiPath.ActivityPreprocessor.Options;
using UiPath.ActivityPreprocessor.Utils;
using UiPath.Shared.Extensions;
using UiPath.WorkflowProcessor.Common.Interfaces;

namespace UiPath.ActivityPreprocessor;

public sealed class ExecutionTemplateWorkflowGenerator : IExecutionTemplateWorkflowGenerator
{
    private readonly ITemplatedWorkflowBuilder _templatedWorkflowBuilder;

    public ExecutionTemplateWorkflowGenerator(ITemplatedWorkflowBuilder templatedWorkflowBuilder)
    {
        _templatedWorkflowBuilder = templatedWorkflowBuilder;
    }

    public void Generate(LoggingScope scope, string projectDirectory, ICollection<DocumentTemplateMergeRequest> documentMergeRequests)
    {
        // Counts from 1 because it is incremented before each request is logged. With three
        // requests, the logger gets positions 1, 2 and 3 together with the total of 3, the
        // workflow's relative path and the output path relative to the project directory.
        var documentIndex = 0;
        LoggingManager.ExecuteGenerateXamlStep(
            scope,
            loggingScope =>
            {
                documentMergeRequests.ForEach(d =>
                {
                        documentIndex++;
                        LoggingManager.ExecuteTemplateGenerator(loggingScope, internalScope =>
                        {
                            _templatedWorkflowBuilder.GenerateWorkflowFromExecutionTemplate(
                                        internalScope,
                                        projectDirectory,
                                    d);
                        },
                        documentMergeRequests.Count,
                        d.Workflow.RelativePath,
                        d.OutputPath.MakeRelative(projectDirectory, false),
                        documentIndex);
                });
            });
    }
}
