/*
 * Reuses all file handling of the base manager and answers every begin-edit request with an
 * already completed true, doing no work, so the caller can always go ahead.
 */
using System.IO.Abstractions;
using System.Threading.Tasks;
using UiPath.Project;
using UiPath.Studio.Contracts.ActivitiesGenerator;
using UiPath.Studio.Plugin.Workflow.Contracts.ActivitiesGenerator;

namespace UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Service
{
    public sealed class NoOpWebServiceFileSystem : WebServiceFileManager, IWebServiceFileSystem
    {
        public NoOpWebServiceFileSystem(IFileSystem fileSystem) : base(fileSystem)
        {
        }

        public Task<bool> BeginEditService(string webService, IWorkflowProject project)
        {
            return Task.FromResult(true);
        }
    }
}
