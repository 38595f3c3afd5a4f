/*
 * Decides whether a project supports global variables. Library projects and projects targeting the
 * legacy framework do not; every other project does.
 */
using UiPath.Shared;
using UiPath.Studio.Contracts;
using UiPath.Studio.Plugin.Workflow.Shared.Project.Interfaces;

namespace UiPath.Studio.Workflow.Shared.Extensions
{
    public static class ProjectExtensions
    {
        public static bool HasGlobalVariables(this IProject project)
        {
            if (project is ILibraryProjectModel || project.TargetFramework == TargetFramework.Legacy)
            {
                return false;
            }

            return true;
        }
    }
}
