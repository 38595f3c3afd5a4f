using System;

namespace UiPath.Studio.Contracts.MVVM
{
  /// <summary>
  /// Provides a way to signal changes in the Studio UI visibility
  /// </summary>
  public interface IUiVisibilityHandler
  {
    /// <summary>
    /// Occurs when the application UI visibility changes.
    /// </summary>
    event EventHandler<bool> UiVisibilityChanged;

    /// <summary>
    /// Signals listeners that the current process is running in UI mode (<c>isVisible</c> <c>true</c>) or headless mode with no GUI (<c>isVisible</c> <c>false</c>)
    /// </summary>
    /// <param name="isVisible">Indicates if the application is running in UI or headless mode.</param>
    void NotifyUiVisibilityChanged(bool isVisible);

    bool IsUiVisible { get; }
  }
}
