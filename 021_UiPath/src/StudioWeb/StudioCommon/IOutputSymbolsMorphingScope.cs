namespace UiPath.StudioWeb.StudioCommon;

/// <summary>
/// Represents a scope that opens, updates and commits the morphing of output symbols.
/// </summary>
public interface IOutputSymbolsMorphingScope : IDisposable
{
    /// <summary>
    /// Opens the scope.
    /// This prepares the infrastructure for the impending morphing.
    /// </summary>
    ValueTask OpenAsync();

    /// <summary>
    /// Commits the morphed output symbols.
    /// </summary>
    ValueTask CommitAsync();
}
