/*
 * Provides a check-then-execute pair for selecting the next change, taking a bool argument.
 */
namespace UiPath.Studio.Contracts
{
    public interface INavigateDiffContext
    {
        bool CanExecuteSelectNextChange(bool arg);

        void ExecuteSelectNextChange(bool arg);
    }
}
