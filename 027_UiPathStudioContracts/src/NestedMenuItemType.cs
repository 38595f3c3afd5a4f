/*
 * Lists menu item kinds: fixed, placeholder or dynamic, numbered from zero.
 */
namespace UiPath.Studio.Contracts
{
    public enum NestedMenuItemType
    {
        Fixed = 0,
        Placeholder = 1,
        Dynamic = 2
    }
}
