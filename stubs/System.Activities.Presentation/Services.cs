// Stand-in for the designer's validation service and the service contracts the designer's own
// adapters implement (System.Activities.Presentation.Validation, .Services).
using System.Activities.Presentation.Model;

namespace System.Activities.Presentation.Validation
{
    public enum ValidationReason
    {
        Load,
        ModelChange,
    }

    public class ValidationService
    {
        private bool _active = true;

        public event EventHandler ValidationCompleted;

        public void DeactivateValidation() => _active = false;

        public void ActivateValidation() => _active = true;

        public void ValidateWorkflow(ValidationReason reason)
        {
            if (_active)
            {
                ValidationCompleted?.Invoke(this, EventArgs.Empty);
            }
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
