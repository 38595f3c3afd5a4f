namespace UiPath.Studio.CodedWorkflow.Shared.Interfaces;

/// <summary>
/// Generates the file that exposes the registered coded workflow services.
/// </summary>
public interface ICodeServicesGeneratorService : ICodeGeneratorService
{
}
