/*
 * Package dependency that adds a version string and a full path to the base name and assemblies.
 */
using System;

namespace UiPath.Analyzer.Shared;

[Serializable]
public sealed class PackageReference : Dependency
{
    public string Version { get; set; }
    public string FullPath { get; set; }
}
