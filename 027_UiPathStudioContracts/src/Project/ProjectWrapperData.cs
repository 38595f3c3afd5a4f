/*
 * Settable project description implementing IProjectInfo, plus a rule for whether a project
 * supports global variables. The rule holds only when the output type is not Library and the
 * target framework is not Legacy. For example, a Process on a non-Legacy framework qualifies,
 * while any Library or any Legacy project does not. The wrapper overload reads both values from an
 * IProjectWrapper and applies the same rule.
 */
using UiPath.Project;
using UiPath.Project.ProjectData;
using UiPath.Shared;
using UiPath.Studio.Contracts.Ipc;

namespace UiPath.Studio.Contracts.Project
{
    public sealed class ProjectWrapperData : IProjectInfo
    {
        public ExpressionLanguage ExpressionLanguage { get; set; }
        public ProjectProfile ProjectProfile { get; set; }
        public string ProjectDirectory { get; set; }
        public OutputType OutputType { get; set; }
        public bool Modern { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Id { get; set; }
        public TargetFramework TargetFramework { get; set; }
        public IpcProjectDependencies Dependencies { get; set; }
        public bool IsTemplate { get; set; }
        public string ExecutionInstallDirectory { get; set; }
        public string LocalDataDirectory { get; set; }
        public string ProjectNameOriginal { get; set; }
    }

    public static class ProjectWrapperDataExtensions
    {
        public static bool HasGlobalVariablesSupport(this OutputType outputType, TargetFramework targetFramework)
        {
            return outputType != OutputType.Library && targetFramework != TargetFramework.Legacy;
        }

        public static bool HasGlobalVariablesSupport(this IProjectWrapper projectWrapper) =>
            HasGlobalVariablesSupport(projectWrapper.GetOutputType(), projectWrapper.GetTargetFramework());
    }
}
