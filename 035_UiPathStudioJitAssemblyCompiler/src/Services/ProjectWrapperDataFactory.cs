/*
 * Copies a workflow project's metadata into a ProjectWrapperData snapshot and adds its package
 * dependency graph in IPC form.
 */
using UiPath.Studio.Contracts.Project;

namespace UiPath.Studio.JitAssemblyCompiler.Services;

using UiPath.Studio.Contracts;

public static class ProjectWrapperDataFactory
{
    public static ProjectWrapperData Wrap(IWorkflowProjectModel project)
    {
        // Each call rebuilds the dependency graph through a new PackageDependencyIpcUtils, so the
        // snapshot holds the project's packages as they are when it is wrapped.
        return new ProjectWrapperData
        {
            ExpressionLanguage = project.ExpressionLanguage,
            ProjectProfile = project.ProjectProfile,
            OutputType = project.OutputType,
            ProjectDirectory = project.Directory,
            Modern = project.DesignOptions.ModernBehavior,
            Name = project.DisplayName,
            Description = project.Description,
            Id = project.ProjectId,
            TargetFramework = project.TargetFramework,
            IsTemplate = project.IsTemplate,
            Dependencies = new PackageDependencyIpcUtils(project).WrapDependenciesForIpc(),
            ExecutionInstallDirectory = project.InternalProject.ExecutionInstallDirectory,
            LocalDataDirectory = project.InternalProject.LocalDataDirectory
        };
    }
}
