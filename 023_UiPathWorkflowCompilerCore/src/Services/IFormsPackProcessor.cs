/*
 * Contract for a forms pack step that receives a project, package (name, version) pairs and
 * package tags, plus optional runtime base and output directories.
 */
using UiPath.Project;
using UiPath.Studio.Contracts.Publish;

namespace UiPath.WorkflowCompiler.Core.Services
{
    public interface IFormsPackProcessor
    {
        bool ConfigHasFormsRuntimeData { get; set; }
        Task ExecuteAsync(
            IWorkflowProject workflowProject,
            IEnumerable<(string, string)> allPackages, // (PackageName, PackageVersion)
            IPackageTags packageMetadata,
            string? runtimeBaseDirectory = null,
            string? runtimeInfoOutputDirectory = null
        );
    }
}
