/*
 * Converts a T to a string and back, with TryDeserialize returning whether it worked.
 */
namespace UiPath.Studio.Shared.Interfaces
{
    public interface ISerializeValue<T>
    {
        string Serialize(T value);

        bool TryDeserialize(string serialized, out T value);
    }
}
