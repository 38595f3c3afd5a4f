/*
 * A settings control view model whose value of type T can be serialized, reset and defaulted.
 */
namespace UiPath.Studio.Shared.Interfaces
{
    public interface IApiControlViewModel<T> : ISerializeInternalValue, IResetToDefaultValue, IDefaultValue<T>
    {
    }
}
