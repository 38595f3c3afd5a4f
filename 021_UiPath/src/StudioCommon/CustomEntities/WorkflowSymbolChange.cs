namespace UiPath.StudioCommon.CustomEntities;

using System.Diagnostics.CodeAnalysis;

/// <summary>
/// Data-transfer object for argument or variable changes.
/// </summary>
[ExcludeFromCodeCoverage]
public record WorkflowSymbolChange
{
    /// <summary>
    /// Gets or inits the <see cref="IWorkflowSymbol" />.
    /// </summary>
    public IWorkflowSymbol Symbol { get; init; }

    /// <summary>
    /// Gets or inits the new type.
    /// </summary>
    public Type NewType { get; init; }
}
