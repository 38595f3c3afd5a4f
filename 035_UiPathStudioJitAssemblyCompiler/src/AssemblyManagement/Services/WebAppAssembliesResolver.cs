/*
 * Lists every .dll file at any depth beneath the project's ".app" folder, or an empty sequence
 * when that folder is absent, because GetFiles would otherwise throw on a missing directory.
 */
using System.IO.Abstractions;
using UiPath.Project;

namespace UiPath.Studio.JitAssemblyCompiler.AssemblyManagement.Services;

public class WebAppAssembliesResolver : IWebAppAssembliesResolver
{
    private IFileSystem fileSystem;

    public WebAppAssembliesResolver(IFileSystem _fileSystem)
    {
        fileSystem = _fileSystem;
    }

    public IEnumerable<string> GetAssembliesPaths(IWorkflowProject project)
    {
        var appPath = fileSystem.Path.Combine(project.ProjectDirectory, ".app");
        if (!fileSystem.Directory.Exists(appPath))
            return [];
        return fileSystem.Directory.GetFiles(appPath, "*.dll", SearchOption.AllDirectories);
    }
}
