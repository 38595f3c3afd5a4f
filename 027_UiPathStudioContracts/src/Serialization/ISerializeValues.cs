/*
 * Array form: serializes T items into one string, and TryDeserialize outputs the array.
 */
namespace UiPath.Studio.Contracts.Serialization
{
    public interface ISerializeValues<T>
    {
        string Serialize(T[] items);
        bool TryDeserialize(string serialized, out T[] items);
    }
}
