/*
 * Supplies an IOrchestratorPackageUploader whose UploadAsync returns an already completed task, so
 * nothing is sent for the given package path or settings.
 */
using System.Threading;
using System.Threading.Tasks;
using UiPath.Studio.Contracts.Publish;
using UiPath.Studio.Orchestrator.Feeds.Services;

namespace UiPath.Studio.ProjectPackager.Packager.Services
{
	internal sealed class NoOpOrchestratorPackageUploader : IOrchestratorPackageUploader
	{
		public Task UploadAsync(string packagePath, IPublishSettings publishSettings, CancellationToken ct = default(CancellationToken))
		{
			return Task.CompletedTask;
		}
	}
}
