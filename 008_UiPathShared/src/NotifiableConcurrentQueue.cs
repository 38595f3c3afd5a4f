using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using UiPath.Shared.Events;

namespace UiPath.Shared
{
    /// <summary>
    /// As NotifiableConcurrentBag, keeping the items in the order they were added: Add and AddRange
    /// raise ItemsAdded after the items are stored.
    /// </summary>
    public class NotifiableConcurrentQueue<T> : IEnumerable<T>
    {
        private readonly ConcurrentQueue<T> _items = new ConcurrentQueue<T>();

        public event System.EventHandler<T[]> ItemsAdded;

        public int Count => _items.Count;

        public void Add(T item)
        {
            _items.Enqueue(item);
            ItemsAdded.SafeInvoke(this, new T[] { item });
        }

        public void AddRange(IEnumerable<T> items)
        {
            var added = items.ToArray();
            foreach (var item in added)
                _items.Enqueue(item);
            ItemsAdded.SafeInvoke(this, added);
        }

        public IEnumerator<T> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => _items.GetEnumerator();
    }
}
