using System;

namespace UiPath.Studio.App.Processes;

/// <summary>
///     Locks participating Studio instances from accessing project files.
/// </summary>
public interface IAccessLockService : IDisposable
{
    event EventHandler OnAccessGranted;

    bool TryLock();
}
