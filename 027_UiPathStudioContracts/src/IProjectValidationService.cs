/*
 * Validates a whole project, a single document, several documents or chosen project items under
 * given settings, and exposes an async ValidationCompleted event.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using UiPath.Shared;

namespace UiPath.Studio.Contracts
{
    public interface IProjectValidationService
    {
        event AsyncEventHandler<ValidationOperationResult> ValidationCompleted;

        /// <summary>
        /// Project validation also returns the project items involved, as a named tuple beside the
        /// result.
        /// </summary>
        Task<(ValidationOperationResult ValidationResult, IEnumerable<IProjectItem> ProjectItems)> ValidateProjectWithLoadingFormAsync(ValidationSettings validationSettings);

        Task<ValidationOperationResult> ValidateDocumentWithLoadingFormAsync(IDocument document, ValidationSettings validationSettings);

        Task<ValidationOperationResult> ValidateDocumentsAsync(IEnumerable<IDocument> documents, ValidationSettings validationSettings);

        Task<ValidationOperationResult> ValidateProjectItemsAsync(IEnumerable<IProjectItem> projectItems, ValidationSettings validationSettings);
    }
}
