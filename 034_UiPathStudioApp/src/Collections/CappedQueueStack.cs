/*
 * Keeps at most a fixed number of items in last-in-first-out order, dropping the oldest item when
 * a push would exceed the cap. The linked list's tail is the top: Push appends there and TryPeek
 * and TryPop read from it, while eviction takes items from the head.
 */
using System;
using System.Collections.Generic;

namespace UiPath.Studio.App.Collections
{
    public sealed class CappedQueueStack<T>
    {
        private readonly int _capacity;
        /// <summary>
        /// The head holds the oldest item and the tail the newest. With capacity 2, pushing a, b, c
        /// drops a, and two pops then return c and then b.
        /// </summary>
        private readonly LinkedList<T> _values = new LinkedList<T>();

        public int Count => _values.Count;

        public int Capacity => _capacity;

        public bool IsEmpty => _values.Count == 0;

        public CappedQueueStack(int capacity)
        {
            if (capacity <= 0)
            {
                throw new ArgumentException("Max depth should be at least 1");
            }
            
            _capacity = capacity;
        }

        public bool TryPeek(out T item)
        {
            item = default(T);

            var lastNode = _values.Last;

            if (lastNode != null)
            {
                item = lastNode.Value;
                return true;
            }
            
            return false;
        }

        public bool TryPop(out T item)
        {
            if(TryPeek(out item))
            {
                _values.RemoveLast();
                return true;
            }
            else
            {
                return false;
            }
        }

        public void Push(T value)
        {
            if (_values.Count >= _capacity)
            {
                _values.RemoveFirst();
            }

            _values.AddLast(value);
        }

        public void Clear() => _values.Clear();
    }
}
