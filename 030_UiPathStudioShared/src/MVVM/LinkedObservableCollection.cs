/*
 * Tracks a current item in an observable list and moves it by index. The Move methods find the
 * neighbouring index under the chosen mode, then assign that item through the Current setter,
 * which checks membership and sends the notifications.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using UiPath.Studio.Shared.Utilities;

namespace UiPath.Studio.Shared.MVVM
{
    public enum LinkedListMode
    {
        Linear,
        Circular,
    }

    public class LinkedObservableCollection<T> : ObservableCollection<T> where T : class
    {
        private readonly LinkedListMode _mode;
        private T _current;

        public event EventHandler CurrentSelectionChanged;

        public T Current
        {
            get => _current;
            set
            {
                // Null clears the selection; any other value must already be in the list.
                if (value != null && this.Items.IndexOf(value) == -1)
                {
                    throw new InvalidOperationException("The current item must belong to the collection");
                }

                _current = value;
                // Notifies on every assignment, even when the value is unchanged.
                OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(nameof(Current)));
                EventInvoker.SafeInvoke(CurrentSelectionChanged, value);
            }
        }

        public LinkedObservableCollection(LinkedListMode mode)
        {
            _mode = mode;
        }

        public bool MoveNext()
        {
            if (!this.Items.Any())
                return false;
            // No current item gives -1, so GetNextIndex returns 0, the first item.
            var oldIndex = Current == null ? -1 : this.Items.IndexOf(Current);
            var newIndex = GetNextIndex(oldIndex, this.Items.Count);
            Current = this.Items[newIndex];
            // Returns false at a Linear end or with a single item, though Current is still
            // reassigned.
            return oldIndex != newIndex;
        }

        public bool MovePrevious()
        {
            if (!this.Items.Any())
                return false;
            // No current item gives 0, so Linear stays on the first item and Circular goes to the
            // last.
            var oldIndex = Current == null ? 0 : this.Items.IndexOf(Current);
            var newIndex = GetPreviousIndex(oldIndex, this.Items.Count);
            Current = this.Items[newIndex];
            return oldIndex != newIndex;
        }

        public new void Clear()
        {
            // Reset first so Current never names an item that has already been removed.
            Current = null;
            base.Clear();
        }

        public void AddRange(IEnumerable<T> items)
        {
            foreach (var item in items)
                this.InsertItem(this.Items.Count, item);
        }

        private int GetPreviousIndex(int i, int count)
        {
            if (i < 1)
                return _mode == LinkedListMode.Linear ? i : count - i - 1;
            else
                return i - 1;
        }

        private int GetNextIndex(int i, int count)
        {
            if (i < count - 1)
                return i + 1;
            else
                return _mode == LinkedListMode.Linear ? i : count - i - 1;
        }
    }
}
