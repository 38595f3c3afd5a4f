/*
 * Runs an async action under a semaphore identified by its name.
 */
using System;
using System.Threading.Tasks;

namespace UiPath.Studio.Contracts
{
    public interface IGlobalSyncService
    {
        Task WithSync(string semaphoreName, Func<Task> action);
    }
}
