/*
 * Serializes asynchronous work by name. Every call with the same name waits on one shared
 * semaphore of count 1, so actions under that name run one at a time while actions under different
 * names run concurrently.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UiPath.Studio.Contracts;
using System;
using System.Threading;

namespace UiPath.Studio.App
{
    public sealed class GlobalSyncService : IGlobalSyncService
    {
        private readonly Dictionary<string, SemaphoreSlim> _searchSemaphores = new Dictionary<string, SemaphoreSlim>();

        public async Task WithSync(string semaphoreName, Func<Task> action)
        {
            SemaphoreSlim semaphore;
            // The lock guards only the lookup and insert. The first caller for a name creates its
            // semaphore, later callers reuse it, and nothing here removes an entry.
            lock (_searchSemaphores)
            {
                if (!_searchSemaphores.TryGetValue(semaphoreName, out semaphore))
                {
                    semaphore = new SemaphoreSlim(1);
                    _searchSemaphores.Add(semaphoreName, semaphore);
                }
            }

            try
            {
                await semaphore.WaitAsync();

                await action();
            }
            finally
            {
                // Releasing in finally lets the next waiter proceed even when the action throws.
                semaphore.Release();
            }
        }
    }
}
