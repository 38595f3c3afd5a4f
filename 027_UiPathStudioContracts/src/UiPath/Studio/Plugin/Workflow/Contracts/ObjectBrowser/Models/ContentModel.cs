/*
 * Describes a named content entry for the object browser, with display settings and an icon loaded
 * on demand.
 */
using System.Threading.Tasks;

using UiPath.Project;
using UiPath.Shared.Threading;

namespace UiPath.Studio.Plugin.Workflow.Contracts.ObjectBrowser.Models;

[Serializable]
public sealed class ContentModel : IObjectBase
{
    /// <summary>
    /// Not serialized, so a deserialized copy has no retrieval and Icon returns null.
    /// </summary>
    [NonSerialized] private Lazy<Task<byte[]>> _icon;

    public string Name { get; set; }
    public string DisplayName { get; set; }
    public string Description { get; set; }

    public string Color { get; set; }
    public bool HasEditor { get; set; }
    public bool HasHighlight { get; set; }
    public ExpressionLanguage? Language { get; set; }
    public bool SameAsProjectLanguage { get; set; } = true;
    /// <summary>
    /// The first read runs the retrieval function once; later reads reuse that task's result.
    /// </summary>
    public byte[] Icon => _icon?.Value.GetResult();

    public ContentModel()
    {
    }

    public ContentModel(string name)
    {
        Name = name;
    }

    public void SetIconRetrieval(Func<Task<byte[]>> func)
    {
        // Replacing the Lazy means the next Icon read runs the new function.
        _icon = new(func);
    }
}
