/*
 * Gives static access to one process-wide PerformanceLog, created lazily on first use. Register
 * hands that same instance to a service locator, so static callers and code that resolves
 * IPerformanceLog record into the same sessions.
 */
using System;
using System.Runtime.CompilerServices;
using UiPath.Studio.Analytics.Contracts;
using UiPath.Studio.App.Analytics;
using UiPath.Studio.Contracts;

namespace UiPath.Studio
{
    public static class PerformanceLogSingleton
    {
        public static void Begin(string logName)
        {
            _instance.Value.Begin(logName);
        }

        /// <summary>
        /// CallerMemberName fills name with the method that called this static wrapper, and that
        /// name is passed on unchanged to the instance.
        /// </summary>
        public static void End(string logName, ITelemetryProvider telemetryProvider = null, [CallerMemberName] string name = "")
        {
            _instance.Value.End(logName, telemetryProvider, name);
        }

        public static IDisposable TrackInterval(string details = null, [CallerMemberName] string name = "", bool isDetailedLogging = false)
        {
            return _instance.Value.TrackInterval(details, name, isDetailedLogging);
        }

        public static void AddEvent(string details = null, bool setDuration = false, [CallerMemberName] string name = "", PerformanceEntryType type = PerformanceEntryType.Other)
        {
            _instance.Value.AddEvent(details, setDuration, name, type);
        }

        public static void Register(IServiceLocator serviceLocator)
        {
            serviceLocator.RegisterInstance<IPerformanceLog>(_instance.Value);
        }

        /// <summary>
        /// Lazy's default mode builds the instance only once, even when threads race on first
        /// access.
        /// </summary>
        private static readonly Lazy<PerformanceLog> _instance = new Lazy<PerformanceLog>(() => new PerformanceLog());
    }
}
