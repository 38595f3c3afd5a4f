/*
 * Starts project analysis asynchronously and can cancel it. Subscribers get update models through
 * ProjectAnalyzeUpdated and a validation result through ProjectAnalyzeFinished.
 */
using System;
using System.Threading.Tasks;
using UiPath.CodedWorkflows;
using UiPath.Studio.CodedWorkflow.Shared.Models;
using UiPath.Studio.CodedWorkflow.Shared.Services;
using UiPath.Studio.Contracts;
using UiPath.Studio.Plugin.Workflow.Shared.CodedWorkflows.Models;

namespace UiPath.Studio.Plugin.Workflow.Shared.CodedWorkflows;

public interface ICodeAnalyzeService
{
    event EventHandler<AnalyzerUpdateModel> ProjectAnalyzeUpdated;

    event EventHandler<ItemValidationResult> ProjectAnalyzeFinished;

    Task AnalyzeProjectAsync();

    Task CancelAnalyzing();
}
