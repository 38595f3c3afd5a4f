/*
 * Mutable implementation of IProjectCompilerSettings. It adds IncludeOriginalXaml, which the
 * interface lacks. It also gives IsWebApp a public setter, where the interface requires only a
 * getter.
 */
using UiPath.Project;
using UiPath.Studio.ProjectCompiler.Interfaces;

namespace UiPath.Studio.ProjectCompiler.Models;

public sealed class ProjectCompilerSettings : IProjectCompilerSettings
{
    public ProjectVersion Version { get; set; }

    public bool IncludeOriginalXaml { get; set; }

    public bool AddActivitiesMetadata { get; set; }

    public string ActivitiesRootCategory { get; set; }

    public bool CompileExpressions { get; set; }

    public bool NeedsCurrentWorkingDirectoryResolve { get; set; }

    public string OutputDirectory { get; set; }

    public bool EnableSplitCompilation { get; set; }

    public bool ReadyToRun { get; set; }

    public bool UseCompilerV3 { get; set; }

    public bool IsWebApp { get; set; }
}
