/*
 * Carries a project, fixed at construction, to event handlers.
 */
using System;

namespace UiPath.Studio.Contracts;

public sealed class ProjectModelAvailableArgs : EventArgs
{
    public ProjectModelAvailableArgs(IProject project)
    {
        Project = project;
    }

    public IProject Project { get; }
}
