/*
 * Contract for creating a project's coverage-merge workflow and returning the path of the saved
 * file.
 */
using UiPath.Project;

namespace UiPath.Studio.ProjectPackager.Coverage
{
    public interface ICoverageMergeWorkflowFactory
    {
        string CreateCoverageMergeWorkflow(IWorkflowProject project);
    }
}
