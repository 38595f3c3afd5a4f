/*
 * Anything that can restore its default value.
 */
namespace UiPath.Studio.Shared.Interfaces
{
    public interface IResetToDefaultValue
    {
        void ResetToDefault();
    }
}
