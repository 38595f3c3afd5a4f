/*
 * Helpers that open telemetry operation scopes and fill in compile data. The generic method builds
 * an operation of the requested type by reflection and wraps it in a scope that starts it on the
 * provider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UiPath.NuGet;
using UiPath.Studio.Analytics.Contracts;
using UiPath.Studio.Analytics.Operations;

namespace UiPath.Studio.Analytics.Helpers
{
    public static class TelemetryProviderExtensions
    {
        /// <summary>Starts an operation of type T named <paramref name="name"/>; it is sent when the scope is disposed.</summary>
        public static TelemetryOperationScope<T> CreateTelemetryOperationScope<T>(this ITelemetryProviderExtended telemetryProvider, string name)
            where T : StudioTelemetryOperation
        {
            // Activator needs a constructor of T that takes one string.
            return new TelemetryOperationScope<T>(telemetryProvider, (T)Activator.CreateInstance(typeof(T), name));
        }

        public static TelemetryOperationScope<StudioTelemetryOperation> CreateTelemetryOperationScope(this ITelemetryProviderExtended telemetryProvider, string name)
        {
            return telemetryProvider.CreateTelemetryOperationScope<StudioTelemetryOperation>(name);
        }

        public static void SetProjectPackages(this CompileAsync operation, IEnumerable<Package> packages)
        {
            // A null package list becomes an empty array rather than null. Each package is sent as
            // its ToString text.
            operation.ProjectPackages = packages?.Select(p => p.ToString()).ToArray() ?? [];
        }
    }
}
