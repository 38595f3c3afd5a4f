/*
 * Contract for checking, before publishing, that the target Orchestrator supports the project;
 * callers may pass an HttpClient for the version query.
 */
using System.Net.Http;
using System.Threading.Tasks;
using UiPath.Studio.ProjectPackager.Publish.Models;
using UiPath.Studio.Contracts.Project;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
	public interface IOrchestratorCompatibilityService
	{
		Task ValidateOrchestratorOnPublish(IWorkflowProjectModel projectModel, ProjectPublishSettings publishSettings, HttpClient httpClient = null);
	}
}
