/*
 * Forwards PropertyChanged from each contained item through one ItemPropertyChanged event, with
 * the item as sender. The constructors that copy a source subscribe the copied items, because
 * copying raises no events. Add, remove and replace events adjust subscriptions before listeners
 * hear of the change. ClearItems unsubscribes all items itself, because the Reset it raises
 * carries no item lists.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace UiPath.Studio.App.Collections;

public sealed class MonitoredObservableCollection<T> : ObservableCollection<T>
    where T : INotifyPropertyChanged
{
    public MonitoredObservableCollection() { }

    public MonitoredObservableCollection(IEnumerable<T> collection) : base(collection) => SubscribeItems(this);

    public MonitoredObservableCollection(List<T> list) : base(list) => SubscribeItems(this);

    public event PropertyChangedEventHandler ItemPropertyChanged;

    protected override void ClearItems()
    {
        UnsubscribeItems(this);
        base.ClearItems();
    }

    protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
    {
        switch (e.Action)
        {
            case NotifyCollectionChangedAction.Add:
                SubscribeItems(e.NewItems.Cast<T>());
                break;
            case NotifyCollectionChangedAction.Remove:
                UnsubscribeItems(e.OldItems.Cast<T>());
                break;
            case NotifyCollectionChangedAction.Replace:
                SubscribeItems(e.NewItems.Cast<T>());
                UnsubscribeItems(e.OldItems.Cast<T>());
                break;
            // The Reset raised by clearing has null NewItems and OldItems, hence the null checks.
            // Move is not handled, since the moved items stay in the collection.
            case NotifyCollectionChangedAction.Reset:
                SubscribeItems(e.NewItems?.Cast<T>());
                UnsubscribeItems(e.OldItems?.Cast<T>());
                break;
        }

        base.OnCollectionChanged(e);
    }

    private void SubscribeItems(IEnumerable<T> items)
    {
        if (items is null)
        {
            return;
        }

        foreach (var item in items)
        {
            // Null entries are skipped because there is no event to attach to.
            if (item is not null)
            {
                item.PropertyChanged += Item_PropertyChanged;
            }
        }
    }

    private void UnsubscribeItems(IEnumerable<T> items)
    {
        if (items is null)
        {
            return;
        }

        foreach (var item in items)
        {
            if (item is not null)
            {
                item.PropertyChanged -= Item_PropertyChanged;
            }
        }
    }

    private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        ItemPropertyChanged?.Invoke(sender, e);
    }
}
