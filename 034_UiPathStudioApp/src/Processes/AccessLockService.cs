/*
 * Guards exclusive access with a named mutex from IMutexFactory, keyed by a string the callback
 * supplies at each attempt. TryLock asks the factory for the mutex and keeps it only when the
 * factory's out flag reports it newly acquired; otherwise it disposes it and retries. On success
 * it calls HandleAccessGranted with the hashed key, which raises OnAccessGranted. The held mutex
 * is the only lock state, so once it is set TryLock returns true at once, and Dispose or
 * DisposeMutex release it.
 */
using System;
using UiPath.Shared;
using UiPath.Studio.Contracts.Wrappers;

namespace UiPath.Studio.App.Processes
{
    public class AccessLockService : IAccessLockService
    {
        private readonly Func<string> _getLockKey;
        private readonly IMutexFactory _mutexFactory;
        private bool _isDisposed;
        private IMutex _mutex;
        public event EventHandler OnAccessGranted;

        public delegate IAccessLockService Factory(Func<string> getLockKey);

        public AccessLockService(IMutexFactory mutexFactory, Func<string> getLockKey)
        {
            _mutexFactory = mutexFactory;
            _getLockKey = getLockKey;
        }

        protected bool HasMutex => _mutex != null;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public bool TryLock()
        {
            return TryLock(true);
        }

        /// <summary>
        /// Sleeps only between attempts: with retryCount 3 and the default delay, tries run at
        /// roughly 0, 100 and 200 ms, and a third failure returns at once. A retryCount of 0 or
        /// less skips the loop and returns false. Exceptions, including those from the key
        /// callback, are traced and count as failure.
        /// </summary>
        protected bool TryLock(bool notifyAccessGranted, int retryCount = 1, int retryDelayMilliseconds = 100)
        {
            if (_mutex != null)
            {
                // nothing to do
                return true;
            }

            var acquiredNew = false;
            string lockKey = null;
            try
            {
                lockKey = _getLockKey();

                while (retryCount-- > 0)
                {
                    _mutex = _mutexFactory.Create(true, lockKey, out acquiredNew);

                    if (acquiredNew)
                    {
                        break;
                    }

                    // Releases the unowned handle before the next try, so no failed attempt keeps
                    // a mutex.
                    DisposeMutex();

                    if (retryCount > 0)
                    {
                        System.Threading.Thread.Sleep(retryDelayMilliseconds);
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Trace("AccessLockService");
            }

            if (!acquiredNew)
            {
                DisposeMutex();
            }
            else if (lockKey != null && notifyAccessGranted)
            {
                HandleAccessGranted(_mutexFactory.GetHashedName(lockKey));
            }

            return _mutex != null;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_isDisposed)
            {
                return;
            }

            _isDisposed = true;

            if (disposing)
            {
                DisposeMutex();
            }
        }

        protected virtual string GetLockKeyHash()
        {
            var lockKey = _getLockKey();
            return _mutexFactory.GetHashedName(lockKey);
        }

        protected virtual void HandleAccessGranted(string lockKeyAsHash)
        {
            OnAccessGranted?.Invoke(this, EventArgs.Empty);
        }

        protected void DisposeMutex()
        {
            _mutex?.Dispose();
            _mutex = null;
        }
    }
}
