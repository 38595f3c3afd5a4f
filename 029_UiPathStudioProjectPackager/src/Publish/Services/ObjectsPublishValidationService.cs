using System.Threading.Tasks;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.ProjectPackager.Publish.Models;

namespace UiPath.Studio.ProjectPackager.Publish.Services;

/// <summary>
/// Validation service for object repositories.
/// </summary>
public sealed class ObjectsPublishValidationService : IPublishValidationService
{
    /// <inheritdoc />
    public Task<bool> ValidateAsync(IWorkflowProjectModel projectModel, ValidationReason reason) => Task.FromResult(true);
}
