/*
 * Whether a linked list stops at its ends or wraps around.
 */
namespace UiPath.Studio.Shared.MVVM
{
    public enum LinkedListMode
    {
        Linear,
        Circular
    }
}
