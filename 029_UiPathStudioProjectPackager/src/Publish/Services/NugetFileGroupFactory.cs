/*
 * Wraps a directory as a NuGet file group that takes every file under it recursively, named after
 * the directory, with no exclusions.
 */
using System;
using System.IO.Abstractions;
using UiPath.Project;

namespace UiPath.Studio.ProjectPackager.Publish.Services;

public static class NugetFileGroupFactory
{
    public static NugetFileGroup CreateFromDirectory(IDirectoryInfo directory)
    {
        return new NugetFileGroup(directory.FullName, "**", directory.Name, Array.Empty<string>());
    }
}
