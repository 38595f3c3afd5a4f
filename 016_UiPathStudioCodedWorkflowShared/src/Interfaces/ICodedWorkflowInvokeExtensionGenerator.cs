namespace UiPath.Studio.CodedWorkflow.Shared.Interfaces;

/// <summary>
/// Generates the file that runs the project's workflows from coded workflows.
/// </summary>
public interface ICodedWorkflowInvokeExtensionGenerator : ICodeGeneratorService
{
}
