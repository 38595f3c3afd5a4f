/*
 * Provides check-then-execute pairs for save and cancel, plus a settable flag that enables saving.
 */
namespace UiPath.Studio.Contracts
{
    public interface ISaveCancelDiffContext
    {
        bool IsSaveEnabled { get; set; }

        bool CanExecuteSave();

        void ExecuteSave();

        bool CanExecuteCancel();

        void ExecuteCancel();
    }
}
