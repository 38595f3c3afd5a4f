/*
 * Runs an action for a key at most once per interval and drops calls that come sooner. A
 * concurrent table maps each key to the time its action last ran; once it reaches 1000 keys,
 * Cleanup removes those with the oldest times until 900 remain.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;

namespace UiPath.Studio.App.Utils
{
    public sealed class RateLimiter<T>
    {
        private readonly TimeSpan _interval;
        private readonly Action<T> _action;
        private const int MaxCapacity = 1000;
        private readonly ConcurrentDictionary<T, DateTime> _timeTable = new ConcurrentDictionary<T, DateTime>();

        public RateLimiter(TimeSpan interval, Action<T> action)
        {
            _interval = interval;
            _action = action;
        }

        public void Execute(T input)
        {
            var now = DateTime.UtcNow;

            if (_timeTable.Count >= MaxCapacity)
            {
                Cleanup();
            }

            // The stored time becomes now only for a new key or once the interval has passed, so a
            // result equal to now means run; with 5 s, calls at 0, 3 and 6 s run at 0 and 6.
            if (_timeTable.AddOrUpdate(input, now, (_, lastTime) => now - lastTime > _interval ? now : lastTime) == now)
            {
                _action(input);
            }
        }

        private void Cleanup()
        {
            int sizeWhenToCleanup = MaxCapacity - 100;
            int itemsToRemove = _timeTable.Count - sizeWhenToCleanup;
            if (itemsToRemove > 0)
            {
                var oldestKeys = _timeTable.OrderBy(kvp => kvp.Value).Take(itemsToRemove).Select(kvp => kvp.Key).ToList();
                foreach (var key in oldestKeys)
                {
                    _timeTable.TryRemove(key, out _);
                }
            }
        }
    }
}
