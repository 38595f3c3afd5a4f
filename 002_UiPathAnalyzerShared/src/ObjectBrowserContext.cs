/*
 * Serializable context with a package list and two maps from strings to string lists; each starts
 * empty rather than null, so a context nobody filled reads as empty.
 */
using System;
using System.Collections.Generic;
using UiPath.Studio.Contracts.Packaging;

namespace UiPath.Analyzer.Shared;

[Serializable]
public class ObjectBrowserContext
{
    public IReadOnlyCollection<ProjectPackage> ObjectBrowserPackages { get; set; } = Array.Empty<ProjectPackage>();
    public IReadOnlyDictionary<string, IReadOnlyList<string>> TopLevelDependencyMapping { get; set; } =
        new Dictionary<string, IReadOnlyList<string>>();
    public IReadOnlyDictionary<string, IReadOnlyList<string>> ProjectPackageMapping { get; set; } =
        new Dictionary<string, IReadOnlyList<string>>();
}
