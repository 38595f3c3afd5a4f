/*
 * Minimal object-browser model contract: a settable name.
 */
namespace UiPath.Studio.Plugin.Workflow.Contracts.ObjectBrowser.Models
{
    public interface IObjectBase
    {
        string Name { get; set; }
    }
}
