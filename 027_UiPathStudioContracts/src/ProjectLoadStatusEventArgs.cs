using System;

namespace UiPath.Studio.Contracts;

/// <summary>
/// Event for loading project which returns information about progress and status messages.
/// </summary>
[Serializable]
public sealed class ProjectLoadStatusEventArgs : EventArgs
{
    public ProjectLoadStatusEventArgs(string statusMessage)
    {
        StatusMessage = statusMessage ?? throw new ArgumentNullException(nameof(statusMessage));
    }

    public string StatusMessage { get; }
}
