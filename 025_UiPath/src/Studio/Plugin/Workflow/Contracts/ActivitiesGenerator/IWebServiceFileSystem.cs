/*
 * Adds to the web service file manager an asynchronous call that begins editing a named service in
 * a workflow project.
 */
using System.IO.Abstractions;
using System.Threading.Tasks;
using UiPath.Project;
using UiPath.Studio.Contracts.ActivitiesGenerator;

namespace UiPath.Studio.Plugin.Workflow.Contracts.ActivitiesGenerator;

public interface IWebServiceFileSystem : IWebServiceFileManager
{
   Task<bool> BeginEditService(string webService, IWorkflowProject project);
}
