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
            if (!_searchSemaphores.ContainsKey(semaphoreName))
            {
                _searchSemaphores.Add(semaphoreName, new SemaphoreSlim(1));
            }

            try
            {
                await _searchSemaphores[semaphoreName].WaitAsync();

                await action();
            }
            finally
            {
                _searchSemaphores[semaphoreName].Release();
            }
        }
    }
}
