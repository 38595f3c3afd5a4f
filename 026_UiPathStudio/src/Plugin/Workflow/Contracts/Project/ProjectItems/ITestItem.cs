using UiPath.Studio.Contracts;

namespace UiPath.Studio.Plugin.Workflow.Contracts.Project.ProjectItems
{
    /// <summary>
    /// A project tree node that belongs to test automation (a test case or a test data file).
    /// </summary>
    public interface ITestItem : IProjectItem
    {
    }

    /// <summary>
    /// A test case workflow file of the project tree.
    /// </summary>
    public interface ITestCaseFileProjectItem : IWorkflowFileProjectItem, ITestItem
    {
    }
}
