/*
 * Web service dependency that adds a document URI and a service type string to the base name and
 * assemblies.
 */
using System;

namespace UiPath.Analyzer.Shared;

[Serializable]
public sealed class AnalyzerWebServiceReference : Dependency
{
    public string WebDocumentUri { get; set; }
    public string WebServiceType { get; set; }
}
