/*
 * A factory for projects built from project templates, identified by a tag, that can look up a
 * project file from a start path, close, reload and initialize projects, add assemblies by path,
 * and say which profile and output type pairs it handles; reloading takes an optional task factory
 * that defaults to null.
 */
using System;
using System.Threading.Tasks;

using UiPath.Project.ProjectData;
using UiPath.Studio.Contracts.Logs;
using UiPath.Studio.Contracts.Project;

namespace UiPath.Studio.Contracts
{
    public interface IProjectFactory : IFactory<IProject, IProjectTemplate>
    {
        string Tag { get; }

        string LookupProjectFile(string startPath, bool searchRecursively);

        Task CloseProject();

        Task<IProject> ReloadProject(IProject project, bool reloadFromDisk, Func<Task> executeWithProjectClosedTaskFactory = null);

        Task InitializeNewProjectAsync(IProject project, IProjectTemplate projectTemplate);

        Task<bool> AddNewAssemblies(string[] assembliesPaths);

        bool CanHandleProjectType(ProjectProfile profile, OutputType outputType);
    }
}
