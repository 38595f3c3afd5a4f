/*
 * Creates error sources for a file, either from a workflow validation error with an optional
 * message or from an exception.
 */
using System;
using System.Activities.Validation;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Workflow.Shared.Interfaces;

public interface IErrorSourceFactoryService
{
    ErrorSource CreateErrorSource(ValidationError validationError, string filePath, string message = null);

    ErrorSource CreateErrorSource(Exception exception, string filePath);
}
