/*
 * Carries the directory and name of an opened project.
 */
using System;

namespace UiPath.Studio.Contracts;

public sealed class ProjectOpenedEventArgs : EventArgs
{
    public ProjectOpenedEventArgs(string projectDirectory, string projectName)
    {
        // The directory is required; a null name is stored as an empty string.
        ProjectDirectory = projectDirectory ?? throw new ArgumentNullException(nameof(projectDirectory));
        ProjectName = projectName ?? string.Empty;
    }

    public string ProjectDirectory { get; }
    public string ProjectName { get; }
}
