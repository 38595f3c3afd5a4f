/*
 * Checks whether a FormsRuntime.json file exists in the project's generated content directory,
 * using the injected file system.
 */
using System.IO.Abstractions;
using UiPath.Project;

namespace UiPath.WorkflowCompiler.Core.Extensions;

public static class IWorkflowProjectExtensions
{
    public static bool HasFormsRuntimeFile(this IWorkflowProject project, IFileSystem fileSystem)
    {
        return fileSystem.File.Exists(fileSystem.Path.Combine(project.GeneratedContentDirectory, "FormsRuntime.json"));
    }

}
