/*
 * Rename checks, either on the implementer itself or for a given item of type T.
 */
namespace UiPath.Studio.Contracts
{
    public interface IQueryCanRename
    {
        bool CanRename();
    }

    public interface IQueryCanRename<in T>
    {
        bool CanRename(T item);
    }
}
