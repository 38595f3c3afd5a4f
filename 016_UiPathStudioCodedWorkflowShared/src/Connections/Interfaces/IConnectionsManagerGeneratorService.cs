namespace UiPath.Studio.CodedWorkflow.Shared.Connections.Interfaces;

/// <summary>
/// Generates the connections manager file.
/// </summary>
public interface IConnectionsManagerGeneratorService : UiPath.Studio.CodedWorkflow.Shared.Interfaces.ICodeGeneratorService
{
}
