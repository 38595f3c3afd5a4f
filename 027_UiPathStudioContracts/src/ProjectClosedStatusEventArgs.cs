using System;

namespace UiPath.Studio.Contracts;

/// <summary>
/// Event for CloseProject which returns information about a command result (close succeeded or not).
/// </summary>
public sealed class ProjectClosedStatusEventArgs : EventArgs
{
    public static readonly ProjectClosedStatusEventArgs Empty = new ProjectClosedStatusEventArgs(false);

    public ProjectClosedStatusEventArgs(bool closeSucceeded)
    {
        Succeeded = closeSucceeded;
    }

    public bool Succeeded { get; }
}
