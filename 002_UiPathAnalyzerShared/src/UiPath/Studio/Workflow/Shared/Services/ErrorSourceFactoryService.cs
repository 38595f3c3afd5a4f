using System;
using System.Activities.Validation;
using System.Diagnostics;
using UiPath.Shared.Workflow;
using UiPath.Studio.Contracts;
using UiPath.Studio.Workflow.Shared.Interfaces;

namespace UiPath.Studio.Workflow.Shared.Services;

/// <summary>
/// Turns a workflow's validation errors, and the exception its validation ends with, into error
/// sources of its file; a validation error points at the activity it was found on.
/// </summary>
public sealed class ErrorSourceFactoryService : IErrorSourceFactoryService
{
    public ErrorSource CreateErrorSource(ValidationError validationError, string filePath, string message = null) =>
        new(message ?? validationError.Message, file: filePath,
            errorSeverity: validationError.IsWarning ? TraceLevel.Warning : TraceLevel.Error,
            errorDetails: new GenericErrorDetails(new CompositeActivityId { Id = validationError.Id }, filePath));

    public ErrorSource CreateErrorSource(Exception exception, string filePath) =>
        new(exception.Message, file: filePath, errorDetails: new GenericErrorDetails(filePath));
}
