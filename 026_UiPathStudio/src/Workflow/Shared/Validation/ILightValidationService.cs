/*
 * Validates a dynamic activity loaded from a file and returns the resulting error sources, offered
 * in both an asynchronous and a synchronous form.
 */
using System.Activities;
using System.Collections.Generic;
using System.Threading.Tasks;
using UiPath.Studio.Contracts;

namespace UiPath.Studio.Workflow.Shared.Validation;

public interface ILightValidationService
{
    Task<IReadOnlyCollection<ErrorSource>> GetErrorsAsync(DynamicActivity dynamicActivity, string filePath);

    IReadOnlyCollection<ErrorSource> GetErrors(DynamicActivity dynamicActivity, string filePath);
}
