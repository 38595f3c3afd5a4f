/*
 * A plain List whose edits raise no events: callers change it through List methods, then call
 * NotifyCollectionChanged to send one Reset to listeners.
 */
using System.Collections.Generic;
using System.Collections.Specialized;

namespace UiPath.Studio.App.Collections;

public sealed class NotifyCollectionChangedList<T> : List<T>, INotifyCollectionChanged
{
    public event NotifyCollectionChangedEventHandler CollectionChanged;

    public void NotifyCollectionChanged()
    {
        CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }
}
