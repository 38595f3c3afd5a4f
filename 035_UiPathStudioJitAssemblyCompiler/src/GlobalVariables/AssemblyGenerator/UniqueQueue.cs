/*
 * First-in first-out queue that accepts each item at most once over its lifetime: the guard set
 * also keeps dequeued items, so they cannot be re-added. Hash exposes every item ever accepted.
 */
using System.Collections.Generic;

namespace UiPath.Studio.JitAssemblyCompiler.GlobalVariables.AssemblyGenerator
{
    internal class UniqueQueue<T>
    {
        private readonly Queue<T> _queue;
        private readonly HashSet<T> _guard;

        public UniqueQueue(IEnumerable<T> init)
        {
            _queue = new Queue<T>(init);
            _guard = new HashSet<T>(init);
        }

        public bool TryDequeue(out T result)
        {
            return _queue.TryDequeue(out result);
        }

        public void Enqueue(T data)
        {
            if (_guard.Add(data))
            {
                _queue.Enqueue(data);
            }
        }

        public HashSet<T> Hash => _guard;
    }
}
