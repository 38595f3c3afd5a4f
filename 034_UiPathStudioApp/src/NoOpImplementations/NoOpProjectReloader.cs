/*
 * Satisfies IProjectReloader by doing nothing: both methods return an already completed task, so
 * callers continue at once.
 */
using System.Threading.Tasks;
using UiPath.Studio.Contracts.Project;

namespace UiPath.Studio.App.NoOpImplementations
{
    public sealed class NoOpProjectReloader : IProjectReloader
    {
        public Task SaveDocumentsAsync() => Task.CompletedTask;

        public Task ReloadAsync(bool saveProject = true, bool reloadFromDisk = false) => Task.CompletedTask;
    }
}
