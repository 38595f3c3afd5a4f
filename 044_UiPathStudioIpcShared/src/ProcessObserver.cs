using System;

namespace UiPath.Studio.Ipc.Shared;

/// <summary>
/// Told when the process at the other end of a connection ends.
/// </summary>
public interface IProcessObserver
{
    void HandleProcessTerminated();
}

/// <summary>
/// Raises an event when the process at the other end of a connection ends.
/// </summary>
public interface IProcessObserverEvents
{
    event EventHandler OnProcessTerminated;
}
