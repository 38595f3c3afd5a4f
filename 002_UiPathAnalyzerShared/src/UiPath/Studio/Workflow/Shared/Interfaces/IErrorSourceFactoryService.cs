/*
 * Builds an error source for a file path from either a validation error, with an optional message,
 * or an exception.
 */
using System.Activities.Validation;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Workflow.Shared.Interfaces;
public interface IErrorSourceFactoryService
{
    ErrorSource CreateErrorSource(ValidationError validationError, string filePath, string message = null);
    ErrorSource CreateErrorSource(Exception exception, string filePath);
}
