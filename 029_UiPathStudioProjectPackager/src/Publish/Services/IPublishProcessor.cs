/*
 * Contract for a publish run: SetupAsync yields the project to publish from a model and settings,
 * PublishAsync reports PackingProgress and honours cancellation, Cleanup and HandleErrorOrCancel
 * cover teardown, and ExcludeFromCompilation lists entries kept out of compilation.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using UiPath.Project;
using UiPath.Studio.App.Publish;
using UiPath.Studio.Contracts.Project;
using UiPath.Studio.ProjectPackager.Publish.Models;
using UiPath.Studio.ProjectPackager.Packager.Models;

namespace UiPath.Studio.ProjectPackager.Publish.Services
{
	public interface IPublishProcessor
	{
		Task<IWorkflowProject> SetupAsync(IWorkflowProjectModel projectModel, ProjectPublishSettings settings);

		void Cleanup();

		Task<PublishResult> PublishAsync(IProgress<PackingProgress> progress, CancellationToken cancellationToken);

		void HandleErrorOrCancel();

		IEnumerable<string> ExcludeFromCompilation { get; }
	}
}
