/*
 * Supplies an ILocalTriggersPublishConfigurator whose SetupAsync does no work and returns an
 * already completed task, whatever project or token it is given.
 */
using System.Threading;
using System.Threading.Tasks;
using UiPath.Studio.Contracts.Publish;
using UiPath.Project;
using UiPath.Studio.Contracts.Project;

namespace UiPath.Studio.ProjectPackager.Packager.Services
{
	public class NoOpLocalTriggersPublishConfigurator : ILocalTriggersPublishConfigurator
	{
		public Task SetupAsync(IWorkflowProjectModel projectModel, IWorkflowProject project, CancellationToken ct = new CancellationToken())
		{
			return Task.CompletedTask;
		}
	}
}
