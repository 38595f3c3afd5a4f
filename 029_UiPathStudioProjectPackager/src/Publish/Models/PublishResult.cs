/*
 * Bundles the package build result with a publish message and the published workflow project.
 */
using UiPath.Project;

namespace UiPath.Studio.ProjectPackager.Publish.Models
{
    public class PublishResult
    {
        public BuildPackageResult PackResult { get; set; }

        public string PublishMessage { get; set; }

        public IWorkflowProject WorkflowProject { get; set; }
    }
}
