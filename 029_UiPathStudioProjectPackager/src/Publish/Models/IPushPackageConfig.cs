/*
 * Read-only view of the inputs for pushing a package: project, package, file paths and publish
 * settings; only FilePathRuntime can be reassigned.
 */
using UiPath.Project;
using UiPath.Studio.Contracts.Publish;
using UiPath.NuGet;

namespace UiPath.Studio.ProjectPackager.Publish.Models
{
	public interface IPushPackageConfig
	{
		IWorkflowProject WorkflowProject { get; }

		Package Package { get; }

		string FilePath { get; }

		string FilePathRuntime { get; set; }

		IPublishSettings PublishSettings { get; }
	}
}
