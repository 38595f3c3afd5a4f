using UiPath.WorkflowProcessor.Common.Services.Interfaces;

namespace UiPath.WorkflowProcessor.Common;

/// <summary>
/// The implementation the packager's registry registers for <see cref="IXamlHashingService"/>.
/// </summary>
public sealed class XamlHasher : IXamlHashingService
{
}
