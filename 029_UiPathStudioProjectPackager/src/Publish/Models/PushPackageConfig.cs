/*
 * Mutable implementation of IPushPackageConfig: every property has a public setter, so it can be
 * filled by an object initializer and then passed on.
 */
using UiPath.Project;
using UiPath.Studio.Contracts.Publish;
using UiPath.NuGet;

namespace UiPath.Studio.ProjectPackager.Publish.Models
{
	public sealed class PushPackageConfig : IPushPackageConfig
	{
		public IWorkflowProject WorkflowProject { get; set; }

		public Package Package { get; set; }

		public string FilePath { get; set; }

		public string FilePathRuntime { get; set; }

		public IPublishSettings PublishSettings { get; set; }
	}
}
