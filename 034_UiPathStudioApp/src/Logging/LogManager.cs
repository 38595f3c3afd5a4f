/*
 * Hands out two kinds of contract logger. GetLogger wraps the NLog logger of the given name.
 * GetLoggerForTarget returns a logger that forwards to a custom ILogTarget, found in a shared
 * concurrent registry keyed by type full name.
 */
using System;
using System.Collections.Concurrent;

using UiPath.Studio.Contracts.Logs;

namespace UiPath.Studio.App.Logging
{
    public static class LogManager
    {
        private static readonly ConcurrentDictionary<string, ILogTarget> _customTargets = new ConcurrentDictionary<string, ILogTarget>();

        public static ILogger GetLogger(string name)
        {
            var logger = NLog.LogManager.GetLogger(name);
            return new LoggerWrapper(logger);
        }

        public static ILogger GetLogger<T>()
        {
            return GetLogger(typeof(T).FullName);
        }

        /// <summary>
        /// The target does not need to be registered yet; the returned logger looks it up only when
        /// it logs.
        /// </summary>
        public static ILogger GetLoggerForTarget<T>()
        {
            return new TargetLogger(typeof(T).FullName);
        }

        public static void AddTarget(ILogTarget target)
        {
            // The key is the runtime type's full name, so adding a second target of the same type
            // replaces the first.
            _customTargets.AddOrUpdate(target.GetType().FullName, target, (n, t) => target);
        }

        public static void RemoveTarget(string targetName)
        {
            _customTargets.TryRemove(targetName, out _);
        }

        public static ILogTarget FindTargetByName(string targetName)
        {
            _customTargets.TryGetValue(targetName, out var target);
            return target;
        }

        public static ILogTarget FindTarget(Type target)
        {
            return FindTargetByName(target.FullName);
        }

        public static void Flush()
        {
            NLog.LogManager.Flush();
        }
    }
}
