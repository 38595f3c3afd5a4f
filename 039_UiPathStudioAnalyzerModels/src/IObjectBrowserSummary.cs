using System.Collections.Generic;

namespace UiPath.Studio.Analyzer.Models;

/// <summary>
/// What the object browser uses of the project's dependencies: those are not unused even where no
/// workflow names them.
/// </summary>
public interface IObjectBrowserSummary
{
    IReadOnlyCollection<string> LibraryPaths { get; }
    IReadOnlyCollection<IDependency> RegisteredObjectBrowserDependencies { get; }
}
