/*
 * Exposes a settable default value of type T.
 */
namespace UiPath.Studio.Contracts.Serialization
{
    public interface IDefaultValue<T>
    {
        T DefaultValue { get; set; }
    }
}
