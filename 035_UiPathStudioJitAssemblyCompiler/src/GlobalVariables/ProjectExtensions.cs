/*
 * Decides whether a project can use global variables. Library projects and projects whose target
 * framework is unknown are excluded, through IProject or through the workflow project's output
 * type.
 */
using UiPath.Project;
using UiPath.Project.ProjectData;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.Plugin.Workflow.Shared.Project.Interfaces;

namespace UiPath.Studio.JitAssemblyCompiler.GlobalVariables;

public static class ProjectExtensions
{
    public static bool HasGlobalVariables(this IProject project) =>
        project is not ILibraryProjectModel
        && project.TargetFramework != UiPath.Shared.TargetFramework.Unknown;
    
    public static bool SupportsGlobalVariables(this IWorkflowProject project) =>
        project?.DesignOptions.OutputType != OutputType.Library
        && project.TargetFramework is not UiPath.Shared.TargetFramework.Unknown;
}
