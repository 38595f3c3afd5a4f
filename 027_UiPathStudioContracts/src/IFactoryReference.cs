/*
 * Exposes the unique id of the factory that an object refers to.
 */
namespace UiPath.Studio.Contracts
{
    public interface IFactoryReference
    {
        string UniqueFactoryId { get; }
    }
}
