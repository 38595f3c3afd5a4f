/*
 * Coordinates processes through named OS sync objects: a named mutex marks a single running
 * instance, and named auto-reset events let one process signal another. Every name passes through
 * GetSyncName, which either adds a Global\ prefix so other sessions can see the object or appends
 * the current user name so each user gets separate objects. The mutex is kept in a static field
 * for the life of the process, so AcquireSingleInstance can be called only once.
 */
using System;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;

namespace UiPath.Shared
{
    public static class IpcUtils
    {
        /// <summary>
        /// Holding this reference keeps the named mutex open while the process runs; nothing here
        /// releases or disposes it.
        /// </summary>
        static Mutex _singleInstance;

        public static bool AcquireSingleInstance(string instanceName, bool acrossSessions = false)
        {
            if (_singleInstance != null)
            {
                throw new InvalidOperationException("Already called.");
            }

            MutexSecurity ms = null;
            var syncName = GetSyncName(instanceName, acrossSessions);
            if (acrossSessions)
            {
                //this overload allows creating mutexes visible outside the current session (the most visible case being from a service running as system to an user session application)
                ms = new MutexSecurity();
                // WorldSid is the Everyone group, given Synchronize and Modify so that processes
                // under other accounts can open and wait on the mutex.
                var sid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                ms.SetAccessRule(new MutexAccessRule(sid, MutexRights.Synchronize | MutexRights.Modify, AccessControlType.Allow));
            }
            // createdNew is false when another process already made this name, which means an
            // instance exists; the handle is stored either way, so a second call throws.
            _singleInstance = MutexAcl.Create(false, syncName, out bool createdNew, ms);
            return createdNew;
        }

        public static bool IsInstanceStarted(string instanceName, bool acrossSessions = false)
        {
            var syncName = GetSyncName(instanceName, acrossSessions);
            // Only checks whether the name exists; the opened handle is disposed at once.
            if (Mutex.TryOpenExisting(syncName, out Mutex wh))
            {
                wh.Dispose();
                return true;
            }
            return false;
        }

        public static EventWaitHandle GetUserEvent(string handleName)
        {
            return new EventWaitHandle(false, EventResetMode.AutoReset, GetSyncName(handleName, false));
        }

        public static void SetUserEvent(string handleName)
        {
            var wname = GetSyncName(handleName, false);
            // Does nothing if no process has created the event with GetUserEvent under the same
            // user.
            if (EventWaitHandle.TryOpenExisting(wname, out var eventObject))
            {
                using (eventObject)
                {
                    eventObject.Set();
                }
            }
        }

        public static RegisteredWaitHandle RegisterAction(this EventWaitHandle eventObject, Action action)
        {
            // Runs the action on a thread pool thread each time the auto-reset event is set, with
            // no timeout, until the returned handle is unregistered; exceptions are traced, not
            // rethrown.
            return ThreadPool.RegisterWaitForSingleObject(eventObject,
                (state, timedOut) =>
                {
                    try
                    {
                        action();
                    }
                    catch(Exception e)
                    {
                        e.Trace();
                    }
                }, null,
                Timeout.InfiniteTimeSpan, false);
        }

        static string GetSyncName(string syncName, bool acrossSessions)
        {
            if (acrossSessions)
            {
                return @"Global\" + syncName;
            }
            else
            {
                // For example, name App for user U gives App_U.
                return syncName + "_" + Environment.UserName;
            }
        }
    }
}
