/*
 * ActivityModel holds one activity's name, display name, view-state id, properties as a lookup
 * from name to possibly several values, and its element.
 */
using System.Linq;
using System.Xml.Linq;

namespace UiPath.TriggersProcessor.LocalTriggers.XmlTransform;

public class ActivityModel
{
    /// <summary>
    /// X:Name
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// UiPath.Studio.DisplayName
    /// </summary>
    public string DisplayName { get; set; }

    /// <summary>
    /// UiPath.WorkflowViewState.IdRef
    /// </summary>
    public string IdRef { get; set; }

    /// <summary>
    /// Starts as an empty lookup rather than null.
    /// </summary>
    public ILookup<string, string> Properties { get; set; } = Enumerable.Empty<string>().ToLookup(x => x);

    public XElement XElement { get; set; }
}
