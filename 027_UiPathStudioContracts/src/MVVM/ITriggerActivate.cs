using System;

namespace UiPath.Studio.Contracts.MVVM
{
  /// <summary>
  /// Trigger an action when a certain command is executed
  /// </summary>
  public interface ITriggerActivate
  {
    event EventHandler ActivateTriggered;
    void Activate();
  }
}
