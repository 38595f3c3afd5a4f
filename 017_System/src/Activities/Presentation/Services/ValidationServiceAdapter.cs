/*
 * Forwards model-tree validation calls unchanged to the ValidationService given at construction.
 */
using System.Activities.Presentation.Validation;

namespace System.Activities.Presentation.Services;

internal class ValidationServiceAdapter : IModelTreeValidationService
{
    private readonly ValidationService validationService;

    public ValidationServiceAdapter(ValidationService validationService) => this.validationService = validationService;

    public void DeactivateValidation() => validationService.DeactivateValidation();

    public void ActivateValidation() => validationService.ActivateValidation();

    /// <summary>
    /// Every validation run requested through this adapter is reported as a model change.
    /// </summary>
    public void ValidateWorkflow() => validationService.ValidateWorkflow(ValidationReason.ModelChange);
}
