/*
 * Adds or replaces many items at once by writing to the inner list directly, which raises no
 * per-item events. It then sends the Count and indexer property changes and one Reset.
 * ReplaceRange clears the list without events first, so that single Reset covers both steps.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace UiPath.Studio.App.Collections
{
    public sealed class LargeObservableCollection<T> : ObservableCollection<T>
    {
        public void AddRange(IEnumerable<T> enumerable)
        {
            foreach (var e in enumerable)
            {
                Items.Add(e);
            }

            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public void ReplaceRange(IEnumerable<T> collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException(nameof(collection));
            }

            Items.Clear();
            AddRange(collection);
        }
    }
}
