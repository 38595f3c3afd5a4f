/*
 * Both IProjectReloader operations do nothing and return an already completed task, so callers
 * awaiting a save or reload continue at once without touching the project.
 */
using System.Threading.Tasks;
using UiPath.Studio.Contracts.Logs;
using UiPath.Studio.Contracts.Project;

namespace UiPath.Studio.ProjectPackager.Packager.Services
{
    public class NoOpProjectReloader : IProjectReloader
    {
        public Task SaveDocumentsAsync()
        {
            return Task.CompletedTask;
        }

        public Task ReloadAsync(bool saveProject = true, bool reloadFromDisk = false)
        {
            return Task.CompletedTask;
        }
    }
}
