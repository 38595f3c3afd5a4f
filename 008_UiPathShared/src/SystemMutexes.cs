/*
 * Creates named kernel objects: a single-instance mutex, which is global or per user, and per-user
 * auto-reset events. One process signals such an event with SetUserEvent, and another waits on it
 * with a callback registered by RegisterAction. AcquireSingleInstance may be called only once per
 * process.
 */
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using UiPath.Shared.Events;

namespace UiPath.Shared
{
    public static class SystemMutexes
    {
        static Mutex _singleInstance;

        /// <summary>
        /// Acquires the single instance.
        /// </summary>
        /// <param name="acrossSessions"> behaviour for the mutex (default false) </param>
        public static bool AcquireSingleInstance(string instanceName, bool acrossSessions = false)
        {
            // This also throws after a first call that returned false, because the mutex handle is
            // kept in either case.
            if (_singleInstance != null)
            {
                throw new System.InvalidOperationException("Already called.");
            }
            MutexSecurity security = null;
            var syncName = GetSyncName(instanceName, acrossSessions);

            if (acrossSessions)
            {
                security = new MutexSecurity();
                var everyoneSid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                // Global names are shared across sessions, so everyone is granted modify and
                // synchronize rights, letting processes of other users open the same mutex.
                security.SetAccessRule(new MutexAccessRule(everyoneSid, MutexRights.Modify | MutexRights.Synchronize, AccessControlType.Allow));
            }

            // The mutex is never owned. Detection relies on createdNew, which is true only when no
            // other process already holds the name open.
            _singleInstance = MutexAcl.Create(false, syncName, out bool createdNew, security);

            return createdNew;
        }

        public static void ReleaseSingleInstance()
        {
            _singleInstance.Dispose();
        }

        public static EventWaitHandle GetUserEvent(string handleName)
        {
            var syncName = GetSyncName(handleName, false);
            return new EventWaitHandle(false, EventResetMode.AutoReset, syncName);
        }

        public static void SetUserEvent(string handleName)
        {
            var syncName = GetSyncName(handleName, false);
            // If no process has created the event yet, there is nothing to signal and the method
            // returns silently.
            if (!EventWaitHandle.TryOpenExisting(syncName, out var eventWaitHandle))
                return;

            using (eventWaitHandle)
            {
                eventWaitHandle.Set();
            }
        }

        public static RegisteredWaitHandle RegisterAction(this EventWaitHandle eventObject, System.Action action)
        {
            // The wait never times out and is not one-shot, so the action runs each time the event
            // is set. Exceptions are traced and kept from escaping the thread-pool thread.
            return ThreadPool.RegisterWaitForSingleObject(eventObject, (state, timedOut) =>
            {
                try
                {
                    action();
                }
                catch (System.Exception ex)
                {
                    ex.Trace();
                }
            }, null, Timeout.InfiniteTimeSpan, false);
        }

        /// <summary>
        /// For example, "App" becomes "Global\App" across sessions, or "App_builder" for the user
        /// builder otherwise.
        /// </summary>
        static string GetSyncName(string syncName, bool acrossSessions)
        {
            if (acrossSessions)
            {
                return @"Global\" + syncName;
            }
            else
            {
                return syncName + "_" + System.Environment.UserName;
            }
        }
    }
}
