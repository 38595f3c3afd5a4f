/*
 * Reuses the file handling of WebServiceFileManager on the given file system, but it skips any
 * preparation step before a web service is edited.
 */
using System.IO.Abstractions;
using System.Threading.Tasks;
using UiPath.Activities.Contracts.ActivitiesGenerator.Service.Interfaces;
using UiPath.Studio.Contracts;
using UiPath.Studio.Plugin.Workflow.Shared.ActivitiesGenerator;
using UiPath.WebService.AssemblyGeneration.ActivitiesGenerator.Service;

namespace UiPath.Studio.ProjectPackager.Packager.Services
{
    public class NoOpWebServiceFileSystem : WebServiceFileManager, IWebServiceFileSystem
    {
        public NoOpWebServiceFileSystem(IFileSystem fileSystem) : base(fileSystem)
        {
        }

        /// <summary>
        /// It always reports success without touching the service or the project, so callers go
        /// ahead as if editing had been allowed.
        /// </summary>
        public Task<bool> BeginEditService(string webService, IProject project)
        {
            return Task.FromResult(true);
        }
    }
}
