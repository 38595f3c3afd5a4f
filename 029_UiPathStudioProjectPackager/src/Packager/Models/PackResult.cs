/*
 * Outcome of packing. Success means only that no exception is set, whether or not a build result
 * is present.
 */
using System;
using UiPath.Project;

namespace UiPath.Studio.ProjectPackager.Packager.Models;

public sealed class PackResult
{
    public BuildPackageResult? BuildPackageResult { get; set; }

    public Exception? Exception { get; set; }
    public bool Succeeded => this.Exception == null;
}
