namespace UiPath.Studio.CodedWorkflow.Shared.Connections.Interfaces;

/// <summary>
/// Generates the connections factory file.
/// </summary>
public interface IConnectionsFactoryGeneratorService : UiPath.Studio.CodedWorkflow.Shared.Interfaces.ICodeGeneratorService
{
}
