/*
 * Shows a diff error for an exception and returns whether losing changes is confirmed.
 */
using System;

namespace UiPath.Studio.Contracts.MVVM
{
  public interface IDiffMessagingService
  {
    void ShowDiffError(Exception ex);

    bool ConfirmLoseChanges();
  }
}
