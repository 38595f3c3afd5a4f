// Stand-in for the designer's validation service and the service contracts the designer's own
// adapters implement (System.Activities.Presentation.Validation, .Services).
using System.Activities.Presentation.Model;

namespace System.Activities.Presentation.Validation
{
    public enum ValidationReason
    {
        ModelChange,
    }

    /// <summary>Validates the workflow open in the designer; the stand-in designer shows no errors, so a run finds none.</summary>
    public class ValidationService
    {
        public void DeactivateValidation()
        {
        }

        public void ActivateValidation()
        {
        }

        public void ValidateWorkflow(ValidationReason reason)
        {
        }
    }
}

namespace System.Activities.Presentation.Services
{
    public interface IUndoGlobalStateService
    {
        object SaveState();

        void RestoreState(object savedState);
    }

    public interface IModelTreeValidationService
    {
        void DeactivateValidation();

        void ActivateValidation();

        void ValidateWorkflow();
    }

    public interface IModelTreeViewService
    {
        Predicate<ModelItem> GetSearchFilter(ModelItem startingItem);
    }
}
