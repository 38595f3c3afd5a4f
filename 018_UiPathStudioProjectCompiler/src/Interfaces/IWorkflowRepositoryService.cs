/*
 * Registers workflow providers and returns the compilable workflows and C# sources combined across
 * registered providers.
 */
namespace UiPath.Studio.ProjectCompiler.Interfaces;

public interface IWorkflowRepositoryService
{
    void RegisterProvider(IWorkflowProvider workflowProvider);

    void UnregisterProvider(IWorkflowProvider workflowProvider);

    IEnumerable<string> GetCompilableWorkflows();

    IEnumerable<string> GetCompilableCSharpSource();
}
