/*
 * Sets the plugin category: Generic is zero and SourceControl is one.
 */
namespace UiPath.Studio.Contracts
{
    public enum StudioPluginCategory
    {
        Generic = 0,
        SourceControl = 1
    }
}
