/*
 * Converts an internal value to a string and back, with TryDeserialize reporting success.
 */
namespace UiPath.Studio.Contracts.Serialization
{
    public interface ISerializeInternalValue
    {
        string Serialize();
        bool TryDeserialize(string serialized);
    }
}
