/*
 * Disposable handle to an instance of T with an attached tag.
 */
using System;

namespace UiPath.Studio.Shared.MVVM
{
    public interface IDisposableToken<T> : IDisposable
    {
        T Instance { get; }

        object Tag { get; }
    }
}
