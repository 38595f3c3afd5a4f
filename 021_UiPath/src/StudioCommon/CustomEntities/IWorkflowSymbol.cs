namespace UiPath.StudioCommon.CustomEntities;

/// <summary>
/// Workflow argument or variable.
/// </summary>
public interface IWorkflowSymbol
{
    /// <summary>
    /// Gets the name of the arg/var. This is unique within a scope.
    /// </summary>
    string Name { get; }

    /// <summary>
    /// Gets the type of the arg/var.
    /// </summary>
    Type Type { get; }
}
