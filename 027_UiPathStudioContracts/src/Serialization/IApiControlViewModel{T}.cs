/*
 * Typed variant adding a default value of T and a typed save callback.
 */
using System;

namespace UiPath.Studio.Contracts.Serialization
{
    public interface IApiControlViewModel<T> : IApiControlViewModel, IDefaultValue<T>
    {
        Action<T> SaveDelegate { get; set; }
    }
}
