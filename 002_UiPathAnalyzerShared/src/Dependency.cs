/*
 * Base dependency record, a name and its assemblies as strings, which PackageReference and
 * AnalyzerWebServiceReference extend.
 */
using System;
using System.Collections.Generic;

namespace UiPath.Analyzer.Shared;

[Serializable]
public class Dependency
{
    public string Name { get; set; }
    public IEnumerable<string> Assemblies { get; set; }
}
