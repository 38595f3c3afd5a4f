/*
 * Converts an array of T to one string and back, with TryDeserialize returning whether it worked.
 */
namespace UiPath.Studio.Shared.Interfaces
{
    public interface ISerializeValues<T>
    {
        string Serialize(T[] items);

        bool TryDeserialize(string serialized, out T[] items);
    }
}
