/*
 * Combines a diff context with save, cancel and change navigation, plus a check-then-execute pair
 * for selecting a source file.
 */
using System.IO.Abstractions;

namespace UiPath.Studio.Contracts
{
    public interface IWholeFileDiffContext : ISaveCancelDiffContext, INavigateDiffContext
    {
        bool CanExecuteSelectSourceFile(FileInfoBase arg);

        void ExecuteSelectSourceFile(FileInfoBase arg);
    }
}
