/*
 * Writes the object's own value to a string and tries to read it back, returning whether that
 * worked.
 */
namespace UiPath.Studio.Shared.Interfaces
{
    public interface ISerializeInternalValue
    {
        string Serialize();

        bool TryDeserialize(string serialized);
    }
}
