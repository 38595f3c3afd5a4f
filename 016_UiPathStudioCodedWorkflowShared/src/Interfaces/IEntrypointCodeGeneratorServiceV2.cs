namespace UiPath.Studio.CodedWorkflow.Shared.Interfaces;

/// <summary>
/// Generates the entry-point files of coded workflows marked with the coded workflow attribute.
/// </summary>
public interface IEntrypointCodeGeneratorServiceV2 : IEntrypointGeneratorService
{
}
