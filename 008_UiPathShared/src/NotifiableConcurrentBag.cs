/*
 * Wraps a ConcurrentBag so that each addition raises ItemsAdded with the items just added. Count
 * and enumeration read the bag directly, so they are unordered and can include items from other
 * threads.
 */
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using UiPath.Shared.EnumerableExtensions;
using UiPath.Shared.Events;

namespace UiPath.Shared
{
    public class NotifiableConcurrentBag<T> : IEnumerable<T>
    {
        private readonly ConcurrentBag<T> _items;

        public NotifiableConcurrentBag()
        {
            _items = new ConcurrentBag<T>();
        }

        public event System.EventHandler<T[]> ItemsAdded;

        public int Count => _items.Count;

        public void Add(T item)
        {
            _items.Add(item);
            // A single Add reports a one-element array.
            ItemsAdded.SafeInvoke(this, new T[] { item });
        }

        public void AddRange(IEnumerable<T> items)
        {
            var added = items.ToArray();
            // Items go in one at a time, so other threads can see part of a range before the event
            // is raised once at the end.
            added.ForEach(item => _items.Add(item));
            // The sequence is enumerated once, so the event reports exactly the items stored.
            ItemsAdded.SafeInvoke(this, added);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }
}
