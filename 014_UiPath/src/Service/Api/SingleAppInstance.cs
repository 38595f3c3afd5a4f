/*
 * Uses a named system mutex to tell whether another instance of the application is running.
 * Acquire opens or creates the mutex once and reports whether this call created it. Release
 * disposes the held handle. The static IsAcquired only probes for an existing mutex and never
 * keeps a handle.
 */
using System;
using System.Threading;

namespace UiPath.Service.Api
{
    public class SingleAppInstance
    {
        protected string MutexName { get; }
        private Mutex? _singleInstance;

        public SingleAppInstance(string mutexName)
        {
            MutexName = mutexName;
        }

        protected virtual Mutex CreateMutex(out bool createdNew)
        {
            // The mutex is not owned; only createdNew distinguishes the first instance, and
            // keeping the handle open keeps the named mutex alive.
            return new Mutex(initiallyOwned: false, MutexName, out createdNew);
        }

        public bool Acquire()
        {
            if (_singleInstance != null)
            {
                // Acquire is one-shot: the field is never reset, so a second call throws even
                // after Release.
                throw new InvalidOperationException("Already called.");
            }

            _singleInstance = CreateMutex(out bool createdNew);
            return createdNew;
        }

        public void Release() => _singleInstance?.Dispose();

        public static bool IsAcquired(string mutexName)
        {
            var isAcquired = Mutex.TryOpenExisting(mutexName, out var otherApplicationInstance);
            // The probe handle is closed straight away, so checking never prolongs the other
            // instance's mutex.
            otherApplicationInstance?.Dispose();

            return isAcquired;
        }
    }
}
