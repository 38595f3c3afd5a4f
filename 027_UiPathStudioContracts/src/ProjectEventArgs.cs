/*
 * Pairs a project with the operation performed on it for project events.
 */
using System;

namespace UiPath.Studio.Contracts;

public sealed class ProjectEventArgs : EventArgs
{
    public static readonly ProjectEventArgs Empty = new ProjectEventArgs();

    public IProject Project { get; set; }
    public ProjectOperation Operation { get; set; }
}
