/*
 * Hands out NLog-backed loggers by name or type, and keeps a process-wide registry of custom
 * targets that TargetLogger instances look up by name.
 */
namespace UiPath.Studio.Shared.Logging
{
    using System;
    using System.Collections.Concurrent;

    public static class LogManager
    {
        public static ILogger GetLogger(string name) => new LoggerWrapper(NLog.LogManager.GetLogger(name));
        public static ILogger GetLogger<T>() => GetLogger(typeof(T).FullName);
        public static ILogger GetLoggerForTarget<T>() => new TargetLogger(typeof(T).FullName);

        /// <summary>
        /// Targets are keyed by their runtime type's full name, so adding a second target of the
        /// same type replaces the first.
        /// </summary>
        public static void AddTarget(ILogTarget target) => _customTargets.AddOrUpdate(target.GetType().FullName, target, (n, t) => target);
        public static void RemoveTarget(string targetName) => _customTargets.TryRemove(targetName, out var _);
        public static ILogTarget FindTargetByName(string targetName)
        {
            // A missing name leaves value null, which callers treat as no target.
            _customTargets.TryGetValue(targetName, out var value);
            return value;
        }
        public static ILogTarget FindTarget(Type target) => FindTargetByName(target.FullName);

        public static void Flush()
        {
            NLog.LogManager.Flush();
        }

        private static ConcurrentDictionary<string, ILogTarget> _customTargets = new ConcurrentDictionary<string, ILogTarget>();
    }
}
