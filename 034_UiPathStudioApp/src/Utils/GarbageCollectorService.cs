/*
 * Throttles forced garbage collection: Collect runs GC.Collect at most once per ten-second window,
 * measured by local clock time, and silently returns for calls inside that window.
 */
using System;
using UiPath.Studio.Contracts.Utils;

namespace UiPath.Studio.App.Utils
{
    public sealed class GarbageCollectorService : IGarbageCollectorService
    {
        private DateTime _gcLastCallTime = DateTime.MinValue;
        private readonly TimeSpan _gcAllowedCallInterval = TimeSpan.FromSeconds(10);

        public void Collect()
        {
            if ((DateTime.Now - _gcLastCallTime) < _gcAllowedCallInterval)
            {
                return;
            }

            _gcLastCallTime = DateTime.Now;
            GC.Collect();
        }
    }
}
