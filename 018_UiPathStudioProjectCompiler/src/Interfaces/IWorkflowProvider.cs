/*
 * Supplies workflow paths and C# source paths for a repository to combine.
 */
namespace UiPath.Studio.ProjectCompiler.Interfaces;

public interface IWorkflowProvider
{
    IEnumerable<string> GetWorkflows();

    IEnumerable<string> GetCSharpSourceFiles();
}
