using System.Threading.Tasks;
using UiPath.Shared;
using UiPath.Studio.CodedWorkflow.Shared.Models;

namespace UiPath.Studio.CodedWorkflow.Shared.Interfaces;

/// <summary>
/// Service used for detecting available workflows from a given project
/// </summary>
public interface ICodedWorkflowDatabaseServer
{
    /// <summary>
    /// Gets the workflows of a given project
    /// </summary>
    /// <param name="projectDirectory">Project path</param>
    /// <returns>Workflows</returns>
    IWorkflowEntrypoint[] GetWorkflows(string projectDirectory);
    /// <summary>
    /// Gets the test cases of a given project
    /// </summary>
    /// <param name="projectDirectory">Project path</param>
    /// <returns>Test cases</returns>
    IWorkflowEntrypoint[] GetTestCases(string projectDirectory);
    /// <summary>
    /// Event triggered after the workflows in a <see cref="T:UiPath.Studio.CodedWorkflow.Shared.Models.WorkflowsEventArgs"/> have been changed
    /// </summary>
    event AsyncEventHandler<WorkflowsEventArgs> WorkflowsChanged;
    /// <summary>
    /// Event triggered before the workflows in a <see cref="T:UiPath.Studio.CodedWorkflow.Shared.Models.WorkflowsEventArgs"/> have been changed
    /// </summary>
    event AsyncEventHandler<WorkflowsEventArgs> BeforeWorkflowsChanged;
    /// <summary>
    /// Event triggered after the test cases in a <see cref="T:UiPath.Studio.CodedWorkflow.Shared.Models.WorkflowsEventArgs"/> have been changed
    /// </summary>
    event AsyncEventHandler<WorkflowsEventArgs> TestCasesChanged;

    /// <summary>
    /// Registers a new project directory
    /// </summary>
    /// <param name="projectDirectory">Project directory path</param>
    /// <returns></returns>
    Task RegisterProjectDirectory(string projectDirectory);
    /// <summary>
    /// Unregisters a new project directory
    /// </summary>
    /// <param name="projectDirectory">Project directory path</param>
    void UnregisterProjectDirectory(string projectDirectory);
    /// <summary>
    /// Updates the available workflows when a semantic provider status has changed
    /// </summary>
    /// <param name="projectDirectory">Projecty directory path</param>
    /// <returns></returns>
    Task OnSemanticProviderStatusChanged(string projectDirectory);
}
