/*
 * Carries what an append session reads from a package: the contentFiles group, its tags and the
 * temporary folder it was unpacked into.
 */
using System.Collections.Generic;
using System.IO.Abstractions;
using UiPath.Project;

namespace UiPath.Studio.ProjectPackager.Publish.Services;

public sealed class NugetPackageAppendResult
{
    public NugetFileGroup? Group { get; set; }
    public IReadOnlyCollection<string> Tags { get; set; }
    public IDirectoryInfo TempUnpackDir { get; set; }
}
