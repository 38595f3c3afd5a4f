/*
 * Exposes the owner of an item as another ownable with the same type parameter.
 */
namespace UiPath.Studio.Shared.Interfaces
{
    public interface IOwnable<T>
    {
        IOwnable<T> Owner { get; }
    }
}
