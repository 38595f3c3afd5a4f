using System.Activities;
using System.Activities.XamlIntegration;
using System.IO;
using System.Xml;

namespace UiPath.WorkflowProcessor.Common.Loader;

/// <summary>
/// Loads a workflow or execution template given as XAML text as a DynamicActivity; the path names
/// the document in the error when its root is not a workflow class.
/// </summary>
public static class DynamicActivityLoader
{
    public static DynamicActivity LoadFromString(string xaml, string documentPath) =>
        Load(new StringReader(xaml), documentPath);

    public static DynamicActivity LoadFromXmlDocument(XmlDocument document, string documentPath) =>
        Load(new StringReader(document.OuterXml), documentPath);

    private static DynamicActivity Load(TextReader reader, string documentPath) =>
        ActivityXamlServices.Load(reader) as DynamicActivity
        ?? throw new InvalidWorkflowException($"{documentPath} does not declare a workflow class (x:Class).");
}
