/*
 * Carries a new and a previous value of type T, both fixed at construction, for change
 * notifications.
 */
using System;

namespace UiPath.Studio.Contracts;

public sealed class ChangeEventArgs<T> : EventArgs
{
    public ChangeEventArgs(T newValue, T oldValue)
    {
        NewValue = newValue;
        OldValue = oldValue;
    }

    public T NewValue { get; }
    public T OldValue { get; }
}
