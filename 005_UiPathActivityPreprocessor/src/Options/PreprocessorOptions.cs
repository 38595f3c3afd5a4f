/*
 * Settings for one preprocessing run. They carry the template merge requests and code generation
 * requests, plus the project's location, name, language, framework, culture and dependencies.
 * Every reference-typed setting may be null.
 */
using System.Collections.Generic;
using UiPath.Project;
using UiPath.Shared;
using UiPath.Studio.CodedWorkflow.Shared.Models;
using UiPath.Studio.Workflow.Shared.ExecutionTemplates;

namespace UiPath.ActivityPreprocessor.Options;

public sealed class PreprocessorOptions
{
    public IList<ExecutionTemplateMergeRequest>? MergeRequests { get; set; }

    public IList<CodeGenerationRequest>? CodeGenerationRequests { get; set; }

    public string? UICultureCode { get; set; }

    public IEnumerable<string>? Dependencies { get; set; }

    public string? ProjectDirectory { get; set; }

    public string? ProjectName { get; set; }

    public ExpressionLanguage Language { get; set; }

    public TargetFramework TargetFramework { get; set; }
}
