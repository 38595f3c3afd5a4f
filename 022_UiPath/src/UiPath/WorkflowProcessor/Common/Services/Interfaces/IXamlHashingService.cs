namespace UiPath.WorkflowProcessor.Common.Services.Interfaces;

/// <summary>
/// The hash of a workflow's XAML, beside <see cref="ISourceFileHashingService"/>; the packager's
/// registry registers it and nothing resolves it yet, so it declares no members.
/// </summary>
public interface IXamlHashingService
{
}
