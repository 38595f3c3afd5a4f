/*
 * Single-method contract for restoring an object's value to its default.
 */
namespace UiPath.Studio.Contracts.Serialization
{
    public interface IResetToDefaultValue
    {
        void ResetToDefault();
    }
}
