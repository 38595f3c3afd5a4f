/*
 * Holds at most a fixed number of items in ascending order. When the collection is full, Add
 * evicts the first item and then inserts the new one at its sorted place. AddRange adds many items
 * but raises a single Reset notification.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace UiPath.Studio.Shared
{
    public class FixedSizeOrderedObservableCollection<T> : ObservableCollection<T> where T : IComparable<T>
    {
        private readonly int _capacity;
        private bool _disableNotifications;

        public FixedSizeOrderedObservableCollection(int capacity)
        {
            if (capacity < 0)
                throw new ArgumentException("Capacity cannot be negative");

            _capacity = capacity;
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (_disableNotifications)
                return;

            base.OnCollectionChanged(e);
        }

        public new void Add(T item)
        {
            // With zero capacity, nothing is ever stored.
            if (_capacity == 0)
                return;

            // Eviction happens before the search. Example: with capacity 2 holding [3,5], Add(4)
            // first removes 3, then inserts 4 at index 0, giving [4,5].
            EnsureCapacityWillNotBeExceed();
            var lastMember = Items.LastOrDefault();

            // An item not smaller than the last one, or a null last entry, is appended without
            // searching.
            if (Items.Count == 0 || lastMember == null || item.CompareTo(lastMember) >= 0)
            {
                InsertItem(Items.Count, item);
                return;
            }

            // Walks back from the end to the first slot whose predecessor is not greater, so equal
            // items go after existing ones. Example: [1,3,5] with Add(4) stops at i=2 because 4 >=
            // 3, giving [1,3,4,5].
            var i = Items.Count - 1;
            for (; i > 0; i--)
            {
                if (item.CompareTo(Items[i - 1]) >= 0)
                    break;
            }

            InsertItem(i, item);
        }

        public void AddRange(IEnumerable<T> items)
        {
            // A null or empty input returns without raising any notification.
            if (!items?.Any() ?? true)
                return;
            // While this flag is set, every event is dropped, including the Remove events raised
            // by evictions.
            _disableNotifications = true;

            // Only the last capacity items of the input are kept, in input order. For example,
            // capacity 3 with 5 inputs skips the first 2. Each kept item still goes through Add.
            var mostImportant = GetItemsToAdd(items);
            AddItems(mostImportant);

            _disableNotifications = false;
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        private IEnumerable<T> GetItemsToAdd(IEnumerable<T> items)
        {
            int numberOfItems = items.Count();
            if (numberOfItems <= _capacity)
                return items;

            return items.Skip(numberOfItems - _capacity);
        }

        private void AddItems(IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                Add(item);
            }
        }

        private void EnsureCapacityWillNotBeExceed()
        {
            if (Items.Count == _capacity)
                RemoveAt(0);
        }
    }
}
