/*
 * Template display priority: Normal, High, or placed Last.
 */
namespace UiPath.Studio.Contracts
{
    public enum TemplateDisplayPriority
    {
        Normal,
        High,
        Last
    }
}
