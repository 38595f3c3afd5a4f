using System.Collections.Generic;
using System.Xml;
using UiPath.WorkflowProcessor.Common.Preprocessing;

namespace UiPath.WorkflowProcessor.Common.Interfaces;

/// <summary>
/// A workflow file loaded for compiling: its XAML, its arguments and the XML namespaces it declares.
/// </summary>
public interface IWorkflowDocument : IWorkflow
{
    string DocumentAbsolutePath { get; }

    /// <summary>
    /// The path the document was loaded from, as given.
    /// </summary>
    string DocumentPath { get; }

    XmlDocument Document { get; }

    IReadOnlyList<WorkflowArgument> Arguments { get; }

    /// <summary>
    /// The XML namespaces of the document by prefix, for example "x" for the XAML namespace.
    /// </summary>
    IDictionary<string, string> DocumentNamespaces { get; }
}
