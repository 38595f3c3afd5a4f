/*
 * Docking side for a tool, or None for no placement.
 */
namespace UiPath.Studio.Contracts
{
    public enum ToolLocation
    {
        Bottom,
        Right,
        Left,
        None
    }
}
