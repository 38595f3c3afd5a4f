/*
 * Holds a settable default value of type T.
 */
namespace UiPath.Studio.Shared.Interfaces
{
    public interface IDefaultValue<T>
    {
        T DefaultValue { get; set; }
    }
}
