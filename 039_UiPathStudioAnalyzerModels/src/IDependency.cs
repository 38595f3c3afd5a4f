/*
 * A dependency is a name with its assemblies; a package reference adds the package version.
 */
using System.Collections.Generic;

namespace UiPath.Studio.Analyzer.Models;

public interface IDependency : IInspectionObject
{
    string Name { get; }
    IReadOnlyCollection<string> Assemblies { get; }
}

public interface IPackageReference : IDependency
{
    string Version { get; }
}
