/*
 * Reports an exception and returns a yes/no confirmation about losing changes.
 */
using System;

namespace UiPath.Studio.Shared.ViewModels.Diff
{
    public interface IDiffMessagingService
    {
        void ShowDiffError(Exception ex);

        bool ConfirmLoseChanges();
    }
}
